/*
 * Chooses what a store's guests order, how many portions they take, what they pay, how they rate
 * the store and which guest arrives, all by weighted random draws. DecideMenu gives a menu slot
 * that DecideMenuOlderNum uses to size the order and cut that slot's stock. GetOlderIncome totals
 * a guest's orders and records the sales on the current store. Both DecideMenu and
 * DecideMenuOlderNum look up the current store by map_id. GetGuestId is static and draws a
 * generation, then a guest.
 */
using main;
using data;

namespace game
{
    public partial class Human
    {
        /// <summary>
        /// Returns a slot index into store.menu_set, not a menu id, or -1 when every slot is empty.
        /// </summary>
        public int DecideMenu()
        {
            data.Store store = PlayerData.GetInstance().now_store[this.map_id];
            // decideMenu_v is reused between calls, so old pairs must be cleared or they would
            // join this draw.
            if (decideMenu_v.Size() > 0)
            {
                decideMenu_v.RemoveAllElements();
            }
            int total = 0;
            for (int i = 0; i < store.menu_set.Length; i++)
            {
                // Slots holding MENU_NONE are empty and are left out of the draw; the stored index i is
                // the menu slot, not the menu id.
                if (store.menu_set[i] != Store.MENU_NONE)
                {
                    Menu menu = apdat_.menu_[store.menu_set[i]];
                    // Integer division, so a charm below 1000 gives 0 here; for example, 4500
                    // gives 4.
                    int weight = menu.menu_charm_ / 1000;
                    // The category skill is passed with input bounds 0 to 10 and output bounds 0
                    // to HFMEM_RATE.
                    int skillRate = GameUtil.RateConvert(store.menuCateUp_skill_[menu.category_], 0, 10, 0, HFMEM_RATE, true);
                    // Skill scales the appeal by (skillRate + HFMEM_RATE) / HFMEM_RATE, so a zero skill
                    // rate leaves the appeal unchanged.
                    weight = weight * (skillRate + HFMEM_RATE) / HFMEM_RATE;
                    // The floor of 1 keeps every filled slot drawable, even one with no charm.
                    if (weight < 1)
                    {
                        weight = 1;
                    }
                    total += weight;
                    // Each entry is {slot, running total}; the totals only rise, which the search
                    // below depends on.
                    decideMenu_v.AddElement(new int[]
					{
						i,
						total
					});
                }
            }
            if (decideMenu_v.Size() == 0)
            {
                return -1;
            }
            if (total == 0)
            {
                return -1;
            }
            // Pick a value in [0, total) and take the first entry whose running total exceeds it, so
            // each dish's chance is proportional to its weight; weights of 3 and 5 give cumulative
            // 3 and 8, and draws 0-2 pick the first.
            int draw = GameUtil.Random(total);
            for (int j = 0; j < decideMenu_v.Size(); j++)
            {
                int[] array = (int[])decideMenu_v.ElementAt(j);
                if (draw < array[1])
                {
                    return array[0];
                }
            }
            return -1;
        }

        /// <summary>
        /// A slot of -1, as DecideMenu returns when it finds nothing, yields 0 portions and leaves
        /// stock untouched.
        /// </summary>
        public int DecideMenuOlderNum(int menuSet_index, Human leader)
        {
            if (menuSet_index == -1)
            {
                return 0;
            }
            data.Store store = PlayerData.GetInstance().now_store[this.map_id];
            data.Guest guest = apdat_.guest_[leader.data_index];
            // The party is the leader plus any members listed in group.sub.
            int partyNum = 1;
            if (leader.group != null)
            {
                partyNum += leader.group.sub.Length;
            }
            int kind = leader.data_index % 8;
            int partyRate = GameUtil.RateConvert(partyNum, 1, 4, 0, HFMEM_RATE, true);
            int kindRate = GameUtil.RateConvert(kind, 0, 7, 0, HFMEM_RATE, true);
            int appetiteRate = GameUtil.RateConvert(guest.appetite_, 0, HFMEM_RATE, 0, HFMEM_RATE, true);
            // Party size and appetite count 40 each and kind counts 20, plus a random offset from
            // GameUtil.Random(20) - 10.
            int rating = (40 * partyRate + 20 * kindRate + 40 * appetiteRate) / HFMEM_RATE + GameUtil.Random(20) - 10;
            int olderNum = GameUtil.RateConvert(rating, 0, HFMEM_RATE, 2, 32, true);
            // At least two portions per party member; a party of 3 orders no fewer than 6.
            if (olderNum < partyNum * 2)
            {
                olderNum = partyNum * 2;
            }
            // Stock is clamped at zero, but the full count is still returned even when stock ran
            // short.
            store.menu_stock[menuSet_index] = AppData.ClampMin(store.menu_stock[menuSet_index] - olderNum, 0);
            return olderNum;
        }

        private int GetOlderIncome(Human human)
        {
            int income = 0;
            int menuId = 0;
            int sellNum = 0;
            string menuName = string.Empty;
            for (int i = 0; i < human.older_menu.Size(); i++)
            {
                // Each entry is {menu id, quantity}; id -1 marks no order and is skipped.
                int[] array = (int[])human.older_menu.ElementAt(i);
                if (array[0] != -1)
                {
                    Menu menu = apdat_.menu_[array[0]];
                    menuName = menu.name_ + string.Empty;
                    income += menu.GetMenuPrice() * array[1];
                    sellNum += array[1];
                    menu.sell_num_ += array[1];
                    menuId = menu.id_;
                }
            }
            // The summed count goes with the last valid menu's id and name; with no valid entry,
            // id 0, an empty name and 0 are recorded.
            p_data.now_store[this.map_id].SetSellData(menuId, menuName, sellNum);
            return income;
        }

        public void SetStoreEvaGuest()
        {
            int evaSum = 0;
            for (int i = 0; i < this.temp_getStoreEva.Length; i++)
            {
                evaSum += this.temp_getStoreEva[i];
            }
            // Guests without a manage plan (-1) map the sum over their own min–max window; plan
            // guests map it from 0 to the plan's maximum.
            if (this.managePlan_id_ == -1)
            {
                data.Guest guest = apdat_.guest_[this.data_index];
                int evaMin = GameUtil.RateConvert(guest.storeEva_min_, 0, HFMEM_RATE, 0, 10000, true);
                int evaMax = GameUtil.RateConvert(guest.storeEva_max_, 0, HFMEM_RATE, 0, 10000, true);
                this.storeEva_guest = GameUtil.RateConvert(evaSum, evaMin, evaMax, 0, HFMEM_RATE, true);
            }
            else
            {
                data.ManagePlan managePlan = apdat_.mplan_[this.managePlan_id_];
                int evaMax = GameUtil.RateConvert(managePlan.taskOpt_storeEvaMax_, 0, HFMEM_RATE, 0, 10000, true);
                this.storeEva_guest = GameUtil.RateConvert(evaSum, 0, evaMax, 0, HFMEM_RATE, true);
            }
        }

        public static int GetGuestId(data.Store store)
        {
            // popular_generationAry holds {generation, cumulative weight} pairs drawn against
            // popular_sum; if no pair exceeds the draw, generation 0 is used.
            int draw = GameUtil.Random(store.popular_sum);
            int generation = 0;
            for (int i = 0; i < store.popular_generationAry.Size(); i++)
            {
                int[] array = (int[])store.popular_generationAry.ElementAt(i);
                if (draw < array[1])
                {
                    generation = array[0];
                    break;
                }
            }
            // Only guests of that generation with a nonzero state_ count, and the second loop
            // returns the pick-th of them.
            int count = 0;
            for (int j = 0; j < apdat_.guest_.Length; j++)
            {
                data.Guest guest = apdat_.guest_[j];
                if (guest.generation_ == generation && guest.state_ != 0)
                {
                    count++;
                }
            }
            int pick = GameUtil.Random(count);
            for (int k = 0; k < apdat_.guest_.Length; k++)
            {
                data.Guest guest = apdat_.guest_[k];
                if (guest.generation_ == generation && guest.state_ != 0)
                {
                    if (pick == 0)
                    {
                        return k;
                    }
                    pick--;
                }
            }
            // Reached when no guest matches the generation.
            return 0;
        }
    }
}
