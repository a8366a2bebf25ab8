using main;
using data;

namespace game
{
    public partial class Human
    {
        /// <summary>
        /// Returns the chosen menu slot index, or -1 when the store has no dishes listed.
        /// </summary>
        public int DecideMenu()
        {
            data.Store store = PlayerData.GetInstance().now_store[this.map_id];
            if (Human.decideMenu_v.Size() > 0)
            {
                Human.decideMenu_v.RemoveAllElements();
            }
            int num = 0;
            for (int i = 0; i < store.menu_set.Length; i++)
            {
                // Slots holding 99 are empty and are left out of the draw; the stored index i is
                // the menu slot, not the menu id.
                if (store.menu_set[i] != 99)
                {
                    Menu menu = Human.apdat_.menu_[(int)store.menu_set[i]];
                    int num2 = menu.menu_charm_ / 1000;
                    int num3 = GameUtil.RateConvert((int)store.menuCateUp_skill_[(int)menu.category_], 0, 10, 0, Human.HFMEM_RATE, true);
                    // Skill scales the appeal by (num3 + HFMEM_RATE) / HFMEM_RATE, so a zero skill
                    // rate leaves the appeal unchanged.
                    num2 = num2 * (num3 + Human.HFMEM_RATE) / Human.HFMEM_RATE;
                    // Each listed dish keeps a weight of at least 1, so a dish with low appeal can
                    // still be chosen and a non-empty menu never sums to zero.
                    if (num2 < 1)
                    {
                        num2 = 1;
                    }
                    num += num2;
                    Human.decideMenu_v.AddElement(new int[]
					{
						i,
						num
					});
                }
            }
            if (Human.decideMenu_v.Size() == 0)
            {
                return -1;
            }
            if (num == 0)
            {
                return -1;
            }
            // Pick a value in [0, num) and take the first entry whose running total exceeds it, so
            // each dish's chance is proportional to its weight; weights of 3 and 5 give cumulative
            // 3 and 8, and draws 0-2 pick the first.
            int num4 = GameUtil.Random(num);
            for (int j = 0; j < Human.decideMenu_v.Size(); j++)
            {
                int[] array = (int[])Human.decideMenu_v.ElementAt(j);
                if (num4 < array[1])
                {
                    return array[0];
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the portion count and subtracts it from that slot's stock, which never goes
        /// below zero.
        /// </summary>
        public int DecideMenuOlderNum(int menuSet_index, Human leader)
        {
            if (menuSet_index == -1)
            {
                return 0;
            }
            data.Store store = PlayerData.GetInstance().now_store[this.map_id];
            data.Guest guest = Human.apdat_.guest_[leader.data_index];
            int num = 1;
            if (leader.group != null)
            {
                num += leader.group.sub.Length;
            }
            int num2 = leader.data_index % 8;
            int num3 = GameUtil.RateConvert(num, 1, 4, 0, Human.HFMEM_RATE, true);
            int num4 = GameUtil.RateConvert(num2, 0, 7, 0, Human.HFMEM_RATE, true);
            int num5 = GameUtil.RateConvert((int)guest.appetite_, 0, Human.HFMEM_RATE, 0, Human.HFMEM_RATE, true);
            // Mixes party size (40%), guest kind (20%) and appetite (40%) into a rating, then adds
            // a random offset between -10 and +9.
            int num6 = (40 * num3 + 20 * num4 + 40 * num5) / Human.HFMEM_RATE + GameUtil.Random(20) - 10;
            int num7 = GameUtil.RateConvert(num6, 0, Human.HFMEM_RATE, 2, 32, true);
            // Every party member gets at least two portions.
            if (num7 < num * 2)
            {
                num7 = num * 2;
            }
            store.menu_stock[menuSet_index] = AppData.ClampMin((int)store.menu_stock[menuSet_index] - num7, 0);
            return num7;
        }

        /// <summary>
        /// Adds price times count for every ordered line and records the units sold per menu; the
        /// sales entry takes the id and name of the last valid line.
        /// </summary>
        private int GetOlderIncome(Human human)
        {
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            string text = string.Empty;
            for (int i = 0; i < human.older_menu.Size(); i++)
            {
                int[] array = (int[])human.older_menu.ElementAt(i);
                if (array[0] != -1)
                {
                    Menu menu = Human.apdat_.menu_[array[0]];
                    text = menu.name_ + string.Empty;
                    num += menu.GetMenuPrice() * array[1];
                    num3 += array[1];
                    menu.sell_num_ += array[1];
                    num2 = menu.id_;
                }
            }
            Human.p_data.now_store[this.map_id].SetSellData(num2, text, num3);
            return num;
        }

        public void SetStoreEvaGuest()
        {
            int num = 0;
            for (int i = 0; i < this.temp_getStoreEva.Length; i++)
            {
                num += this.temp_getStoreEva[i];
            }
            if (this.managePlan_id_ == -1)
            {
                data.Guest guest = Human.apdat_.guest_[this.data_index];
                int num2 = GameUtil.RateConvert((int)guest.storeEva_min_, 0, Human.HFMEM_RATE, 0, 10000, true);
                int num3 = GameUtil.RateConvert((int)guest.storeEva_max_, 0, Human.HFMEM_RATE, 0, 10000, true);
                // The summed evaluation is rescaled against this guest type's own min and max
                // range.
                this.storeEva_guest = GameUtil.RateConvert(num, num2, num3, 0, Human.HFMEM_RATE, true);
            }
            else
            {
                data.ManagePlan managePlan = Human.apdat_.mplan_[this.managePlan_id_];
                int num4 = GameUtil.RateConvert(managePlan.taskOpt_storeEvaMax_, 0, Human.HFMEM_RATE, 0, 10000, true);
                this.storeEva_guest = GameUtil.RateConvert(num, 0, num4, 0, Human.HFMEM_RATE, true);
            }
        }

        /// <summary>
        /// First picks a guest kind weighted by popularity, then picks uniformly among the active
        /// guests of that kind; if no guest matches, it falls back to index 0.
        /// </summary>
        public static int GetGuestId(data.Store store)
        {
            int num = GameUtil.Random(store.popular_sum);
            int num2 = 0;
            for (int i = 0; i < store.popular_generationAry.Size(); i++)
            {
                int[] array = (int[])store.popular_generationAry.ElementAt(i);
                if (num < array[1])
                {
                    num2 = array[0];
                    break;
                }
            }
            int num3 = 0;
            for (int j = 0; j < Human.apdat_.guest_.Length; j++)
            {
                data.Guest guest = Human.apdat_.guest_[j];
                if (guest.generation_ == num2 && guest.state_ != 0)
                {
                    num3++;
                }
            }
            int num4 = GameUtil.Random(num3);
            for (int k = 0; k < Human.apdat_.guest_.Length; k++)
            {
                data.Guest guest2 = Human.apdat_.guest_[k];
                if (guest2.generation_ == num2 && guest2.state_ != 0)
                {
                    if (num4 == 0)
                    {
                        return k;
                    }
                    num4--;
                }
            }
            return 0;
        }
    }
}
