/*
 * Restores a saved game from one record of the record store into AppData, the PlayerData singleton
 * and the static map table. NewGame runs first. The record is then parsed into a Property, and its
 * binary sections are read one by one, each into the object arrays it belongs to, in a fixed
 * order. The store map section is read in up to four passes. A pass that fails on a map lowers
 * that store's extension level and starts over, and any slot that repeats an earlier store is
 * detached. After that, clerk bookkeeping, a second deserialization phase and the store parameters
 * are brought into line, and the stream and record store are closed in a finally block with no
 * outer catch.
 */
namespace main {





    using java.io;


    public partial class AppData
	{
		public void LoadGame(int slot, bool auto)
		{
			this.NewGame(slot, string.Empty);
			data.PlayerData playerData = data.PlayerData.GetInstance();
			kairo.unity.io.RecordStore recordStore = null;
			ByteArrayInputStream byteArrayInputStream = null;
			int i;
			// The chosen slot is written to sysSave_ and SaveSystem is called before the record is
			// read, so the slot choice is stored even if the read below throws.
			AppData.currentSaveSlot_ = slot;
			this.sysSave_.ints[8] = slot;
			this.SaveSystem();
			try
			{
				recordStore = kairo.unity.io.RecordStore.OpenRecordStore(0);
				// The record id is the slot plus 3 for an autosave or plus 1 otherwise. For
				// example, slot 0 reads record 1, or record 3 when auto is true.
				byte[] recordData = kairo.unity.io.RecordStore.ReadRecord(0, (auto ? 3 : 1) + AppData.currentSaveSlot_);
				// The Property is built from the static default tables before Load fills it from
				// the record bytes.
				this.save_ = new kairo.unity.util.Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
				this.save_.Load(recordData);
				if (kairo.common.cfg.Config.PRINT)
				{
					kairo.unity.util.Log.Info("LoadGame" + (this.save_.ints[16] == 1 ? "[OLD_LOAD]" : "[NORMAL]"), null);
				}
				// eventNum_ is sized to the current event table, and only the saved count is
				// copied. If fewer counts were saved, the later entries stay 0.
				this.eventNum_ = new int[this.eventData_.Length];
				java.lang.JSystem.Arraycopy(this.save_.pros[0].ints, 0, this.eventNum_, 0, this.save_.pros[0].ints.Length);
				this.delayEvents_ = new java.util.Vector();
				// Section 18 holds an int count followed by that many serialized DelayEvent
				// records, read in order into a fresh vector.
				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[18]);
				{
					int size = kairo.unity.util.StreamUtil.ReadInt(byteArrayInputStream);
					for (int k = 0; k < size; k += 1)
					{
						game.DelayEvent de = new game.DelayEvent();
						de.Deserialize(byteArrayInputStream);
						this.delayEvents_.AddElement(de);
					}
				}
				byteArrayInputStream.Close();

				// Sections 0 to 14 each feed one object or array. Every array is filled element by
				// element from a single stream, so the element count and order must match what was
				// written.
				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[0]);
				data.PlayerData.GetInstance().Deserialize(byteArrayInputStream);
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[1]);
				for (i = 0; i < this.clerkData_.Length; i++)
				{
					this.clerkData_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[2]);
				for (i = 0; i < this.store_.Length; i++)
				{
					this.store_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[3]);
				for (i = 0; i < this.furnitureSet_.Length; i++)
				{
					this.furnitureSet_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[4]);
				for (i = 0; i < this.layout_.Length; i++)
				{
					this.layout_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[5]);
				for (i = 0; i < this.menu_.Length; i++)
				{
					this.menu_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[6]);
				for (i = 0; i < this.recipe_.Length; i++)
				{
					this.recipe_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[7]);
				for (i = 0; i < this.food_.Length; i++)
				{
					this.food_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[8]);
				for (i = 0; i < this.job_.Length; i++)
				{
					this.job_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[9]);
				for (i = 0; i < this.mplan_.Length; i++)
				{
					this.mplan_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[10]);
				for (i = 0; i < this.guest_.Length; i++)
				{
					this.guest_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[11]);
				for (i = 0; i < this.generation_.Length; i++)
				{
					this.generation_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[12]);
				for (i = 0; i < this.fs_.Length; i++)
				{
					this.fs_[i].Deserialize(byteArrayInputStream);
				}
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[13]);
				this.camera.Deserialize(byteArrayInputStream);
				byteArrayInputStream.Close();

				byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[14]);
				this.hm.Deserialize(byteArrayInputStream);
				byteArrayInputStream.Close();

				// storeIds holds one entry per store slot. -1 means the slot has no store id yet
				// or has been detached.
				int[] storeIds = new int[3];
				for (int k = 0; k < storeIds.Length; k += 1)
				{
					storeIds[k] = -1;
				}

				// loadFinish_index records the last store slot handled in a pass. A pass that
				// handles slot 2 ends the retries. A failed map read breaks out early and leaves
				// it lower, which causes another pass.
				int loadFinish_index = -1;
				for (int tryCnt = 0; tryCnt < 4; tryCnt += 1)
				{
					// Each pass reopens section 15 from its start, because the previous pass may
					// have stopped partway through a map.
					byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[15]);
					for (int storeSlot = 0; storeSlot < AppData.maps_.Length; storeSlot += 1)
					{
						// Each slot begins with a map index. -1 means no map bytes follow for that
						// slot.
						int nowStoreIndex = kairo.unity.util.StreamUtil.ReadInt(byteArrayInputStream);
						if (nowStoreIndex == -1)
						{
							loadFinish_index = storeSlot;
						}
						else
						{
							// A slot detached as a duplicate by an earlier pass reads as id -1 and
							// stays detached below.
							int store_id = playerData.now_store[storeSlot] == null ? -1 : playerData.now_store[storeSlot].id_;
							storeIds[storeSlot] = store_id;
							if (kairo.common.cfg.Config.PRINT)
							{
								kairo.unity.util.Log.Info("■AppData.java loadGame() i=" + storeSlot + ", nowStoreIndex=" + nowStoreIndex + ", store_id=" + store_id, null);
							}
							// If two slots hold the same store id, the later slot is detached. Its
							// store and map are cleared, the store count drops but never below 1,
							// and the view returns to slot 0. Its saved map is read past.
							if (storeSlot > 0)
							{
								bool unlinked = store_id == -1;
								for (int earlier = storeSlot - 1; !unlinked && earlier >= 0; earlier -= 1)
								{
									if (storeIds[storeSlot] == storeIds[earlier])
									{
										if (kairo.common.cfg.Config.PRINT)
										{
											kairo.unity.util.Log.Info("■AppData.java loadGame() i=" + storeSlot + ", j=" + earlier + ", nowStoreIndex=" + nowStoreIndex + ", のnow_store, mapの接続を解除します(マップ接続解除)", null);
										}
										storeIds[storeSlot] = -1;
										playerData.now_store[storeSlot] = null;
										playerData.nowStoreNum = ClampMin(playerData.nowStoreNum-1, 1);
										AppData.maps_[storeSlot] = null;
										this.SetNowStoreIndex(0);
										if (this.mplan_[2].state_ == 2)
										{
											this.mplan_[2].ChangeState(1);
										}
										unlinked = true;
										break;
									}
								}
								if (unlinked)
								{
									// The detached slot's map bytes are skipped so the next slot's
									// index is read at the right position. A failed skip is
									// ignored.
									try { game.Map.Skip(byteArrayInputStream); } catch (System.Exception) { }
									loadFinish_index = storeSlot;
									continue;
								}
							}
							try
							{
								if (kairo.common.cfg.Config.PRINT)
								{
									kairo.unity.util.Log.Info("■AppData.java loadGame() chhh i="+storeSlot+", nowStoreIndex="+nowStoreIndex+", store_id="+store_id, null);
								}
								if (nowStoreIndex != -1)
								{
									// The map goes into the map table at the index read from the
									// stream, not at the slot being walked.
									AppData.maps_[nowStoreIndex] = new game.Map(nowStoreIndex);
									AppData.maps_[nowStoreIndex].Deserialize(byteArrayInputStream);
								}
								loadFinish_index = storeSlot;
							}
							catch (System.Exception)
							{
								// Repair for a map that cannot be read: the store at that index
								// drops one extension level, its arrays are cut to that level's
								// capacity, and the pass is abandoned so the next pass reads again
								// with the store at the smaller size.
								if (nowStoreIndex != -1 && playerData.now_store[nowStoreIndex] != null)
								{
									if (kairo.common.cfg.Config.PRINT)
									{
										kairo.unity.util.Log.Info("■AppData.java loadGame() エラーの増築数 p_data.now_store[" + nowStoreIndex + "].extend_num = " + playerData.now_store[nowStoreIndex].extend_num, null);
									}
									data.Store store = playerData.now_store[nowStoreIndex];
									int extend_old = store.extend_num;
									// extendable_num_ gets back exactly the levels removed,
									// extend_old minus the new extend_num. If no level was
									// removed, nothing is added.
									store.extend_num = ClampMin(store.extend_num-1, 0);
									playerData.extendable_num_ += extend_old - store.extend_num;
									
									// Copies are taken first because the store's arrays are
									// replaced by new ones of the smaller capacity below.
									int[] tmp_menu_set = new int[store.menu_set.Length];
									int[] tmp_menu_stock = new int[store.menu_stock.Length];
									int[] tmp_kitchen = new int[store.clerk_kitchen.Length];
									int[] tmp_hall = new int[store.clerk_hall.Length];
									for (int k = 0; k < tmp_menu_set.Length; k += 1)
									{
										tmp_menu_set[k] = store.menu_set[k];
									}
									for (int k = 0; k < tmp_menu_stock.Length; k += 1)
									{
										tmp_menu_stock[k] = store.menu_stock[k];
									}
									for (int k = 0; k < tmp_kitchen.Length; k += 1)
									{
										tmp_kitchen[k] = store.clerk_kitchen[k];
									}
									for (int k = 0; k < tmp_hall.Length; k += 1)
									{
										tmp_hall[k] = store.clerk_hall[k];
									}
									
									// Capacities come from the per-level tables at the new level.
									// For example, if capa_kitNum_ at that level is 2 and the
									// kitchen held 4, -1, 6, it becomes 4, -1, and clerk 6 is
									// handled below.
									store.menu_set = new int[store.capa_menuNum_[store.extend_num]];
									store.menu_stock = new int[store.capa_menuNum_[store.extend_num]];
									store.clerk_kitchen = new int[store.capa_kitNum_[store.extend_num]];
									store.clerk_hall = new int[store.capa_hallNum_[store.extend_num]];
									
									for (int k = 0; k < tmp_menu_set.Length; k += 1)
									{
										if (k < store.menu_set.Length)
										{
											store.menu_set[k] = tmp_menu_set[k];
										}
									}
									for (int k = 0; k < tmp_menu_stock.Length; k += 1)
									{
										if (k < store.menu_stock.Length)
										{
											store.menu_stock[k] = tmp_menu_stock[k];
										}
									}
									for (int k = 0; k < tmp_kitchen.Length; k += 1)
									{
										if (k < store.clerk_kitchen.Length)
										{
											store.clerk_kitchen[k] = tmp_kitchen[k];
										}
										else
										{
											// A clerk that no longer fits is put back into
											// clerks_stock rather than being lost. Empty positions
											// (-1) are dropped.
											if (tmp_kitchen[k] != -1)
											{
												playerData.clerks_stock.AddElement(new java.lang.JInteger(tmp_kitchen[k]));
											}
										}
									}
									for (int k = 0; k < tmp_hall.Length; k += 1)
									{
										if (k < store.clerk_hall.Length)
										{
											store.clerk_hall[k] = tmp_hall[k];
										}
										else
										{
											if (tmp_hall[k] != -1)
											{
												playerData.clerks_stock.AddElement(new java.lang.JInteger(tmp_hall[k]));
											}
										}
									}
									// This leaves the slot loop for this pass. The stream is
									// closed, and the outer loop starts another pass if any
									// remain.
									break;
								}
							}
						}
					}
					byteArrayInputStream.Close();
					if (kairo.common.cfg.Config.PRINT)
					{
						kairo.unity.util.Log.Info("■AppData.java loadGame() loadFinish_index = " + loadFinish_index, null);
					}
					if (loadFinish_index == 2)
					{
						break;
					}
				}
				// Repairs a save with two stores where the second store sits in slot 2 and slot 1
				// is empty. The store moves to slot 1 and the maps are read again into consecutive
				// table positions.
				if (playerData.nowStoreNum == 2 && playerData.now_store[1] == null && playerData.now_store[2] != null)
				{
					data.Store store = playerData.now_store[2];
					playerData.now_store[1] = store;
					playerData.now_store[2] = null;
					int j = 0;
					byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[15]);
					// j counts maps actually read, so the first two maps present land in positions
					// 0 and 1 whatever slot they were saved under. Reading stops after the second
					// map.
					for (int storeSlot = 0; storeSlot < 3; storeSlot += 1)
					{
						int storeIndex = kairo.unity.util.StreamUtil.ReadInt(byteArrayInputStream);
						try
						{
							if (storeIndex != -1)
							{
								AppData.maps_[j] = new game.Map(j);
								AppData.maps_[j].Deserialize(byteArrayInputStream);
								j++;
								if (j == 2)
								{
									break;
								}
							}
						}
						catch (System.Exception e)
						{
							kairo.unity.util.Log.Info(e);
						}
					}
					byteArrayInputStream.Close();
					// The saved people, dishes and groups for positions 1 and 2 belonged to the
					// old slot layout, so they are emptied before the table is rebuilt.
					if (this.hm.dishs[1].Size() > 0)
					{
						this.hm.dishs[1].RemoveAllElements();
					}
					if (this.hm.dishs[2].Size() > 0)
					{
						this.hm.dishs[2].RemoveAllElements();
					}
					if (this.hm.humans_s[1].Size() > 0)
					{
						this.hm.humans_s[1].RemoveAllElements();
					}
					if (this.hm.humans_s[2].Size() > 0)
					{
						this.hm.humans_s[2].RemoveAllElements();
					}
					if (this.hm.clerks_s[1].Size() > 0)
					{
						this.hm.clerks_s[1].RemoveAllElements();
					}
					if (this.hm.clerks_s[2].Size() > 0)
					{
						this.hm.clerks_s[2].RemoveAllElements();
					}
					if (this.hm.groups_s[1].Size() > 0)
					{
						this.hm.groups_s[1].RemoveAllElements();
					}
					if (this.hm.groups_s[2].Size() > 0)
					{
						this.hm.groups_s[2].RemoveAllElements();
					}
					this.ChSetTable();
					// The flag is checked after the second deserialization phase below, where
					// position 1's lists are cleared again and its clerks are added back.
					AppData.flg_bugIndex2on1 = true;
				}

				// From here on, storeIds holds saved map indices rather than store ids.
				for (int k = 0; k < storeIds.Length; k += 1)
				{
					storeIds[k] = -1;
				}
				// This is a last plain read of the map section, used when no retry pass reached
				// slot 2. Read errors are swallowed here, so a map that cannot be read stays
				// unloaded: a new map of its store's layout.
				if (loadFinish_index != 2)
				{
					byteArrayInputStream = new ByteArrayInputStream(this.save_.bins[15]);
					for (int storeSlot = 0; storeSlot < AppData.maps_.Length; storeSlot += 1)
					{
						int nowStoreIndex = kairo.unity.util.StreamUtil.ReadInt(byteArrayInputStream);
						// In this read, a duplicate is judged by a repeated saved map index, not
						// by the store id.
						storeIds[storeSlot] = nowStoreIndex;
						if (kairo.common.cfg.Config.PRINT)
						{
							kairo.unity.util.Log.Info("■AppData.java loadGame() i="+storeSlot+", nowStoreIndex="+nowStoreIndex, null);
						}
						if (storeSlot > 0)
						{
							bool unlinked = false;
							for (int earlier = storeSlot - 1; earlier >= 0; earlier -= 1)
							{
								if (storeIds[storeSlot] != -1 && storeIds[storeSlot] == storeIds[earlier])
								{
									if (kairo.common.cfg.Config.PRINT)
									{
										kairo.unity.util.Log.Info("■AppData.java loadGame() i="+storeSlot+", j="+earlier+", nowStoreIndex="+nowStoreIndex+", のnow_store, mapの接続を解除します(マップ接続解除)", null);
									}
									storeIds[storeSlot] = -1;
									playerData.now_store[storeSlot] = null;
									playerData.nowStoreNum = ClampMin(playerData.nowStoreNum-1, 1);
									AppData.maps_[storeSlot] = null;
									this.SetNowStoreIndex(0);
									if (this.mplan_[2].state_ == 2)
									{
										this.mplan_[2].ChangeState(1);
									}
									unlinked = true;
									break;
								}
							}
							if (unlinked)
							{
								loadFinish_index = storeSlot;
								continue;
							}
						}
						try
						{
							if (nowStoreIndex != -1)
							{
								// A fresh map is stored before reading, so if Deserialize throws,
								// that fresh map stays in place.
								AppData.maps_[nowStoreIndex] = new game.Map(nowStoreIndex);
								game.Map map = new game.Map(nowStoreIndex);
								map.Deserialize(byteArrayInputStream);
								AppData.maps_[nowStoreIndex] = map;
							}
							loadFinish_index = storeSlot;
						}
						catch (System.Exception)
						{
						}
					}
					byteArrayInputStream.Close();
					this.ChSetTable();
				}
				//Clerkクリア
				for (int k = playerData.clerks_stock.Size()-1; k >= 0; k -= 1)
				{
					// Walking from the end lets RemoveElementAt drop a -1 entry without skipping
					// the entry that slides into its place.
					int clerk_id = ((java.lang.JInteger)playerData.clerks_stock.ElementAt(k)).IntValue();
					if (clerk_id == -1)
					{
						playerData.clerks_stock.RemoveElementAt(k);
					}
				}
				// regist marks every clerk that is already accounted for. Clerks left unmarked are
				// put into stock below, so none is left without a place.
				bool[] regist = new bool[this.clerkData_.Length];
				for (int k = 0; k < regist.Length; k += 1)
				{
					regist[k] = false;
				}
				for (int k = 0; k < this.clerkData_.Length; k += 1)
				{
					// A clerk whose state_ is 0 counts as accounted for without being placed
					// anywhere.
					if (this.clerkData_[k].state_ == 0)
					{
						regist[k] = true;
					}
				}
				for (int storeSlot = 0; storeSlot < playerData.now_store.Length; storeSlot += 1)
				{
					if (playerData.now_store[storeSlot] == null)
					{
						continue;
					}
					data.Store store = playerData.now_store[storeSlot];
					for (int k = 0; k < store.clerk_kitchen.Length; k += 1)
					{
						if (store.clerk_kitchen[k] == -1)
						{
							continue;
						}
						regist[store.clerk_kitchen[k]] = true;
					}
					for (int k = 0; k < store.clerk_hall.Length; k += 1)
					{
						if (store.clerk_hall[k] == -1)
						{
							continue;
						}
						regist[store.clerk_hall[k]] = true;
					}
				}
				for (int k = 0; k < playerData.clerks_stock.Size(); k += 1)
				{
					int clerk_id = ((java.lang.JInteger)playerData.clerks_stock.ElementAt(k)).IntValue();
					if (clerk_id == -1)
					{
						continue;
					}
					regist[clerk_id] = true;
				}
				// Example: with four clerks, if clerk 3 has a nonzero state_ and is in no store
				// and not in stock, it is appended to clerks_stock. Entries already in stock are
				// not deduplicated.
				for (int k = 0; k < regist.Length; k += 1)
				{
					if (regist[k])
					{
						continue;
					}
					playerData.clerks_stock.AddElement(new java.lang.JInteger(k));
				}
				for (int k = 0; k < storeIds.Length; k += 1)
				{
					storeIds[k] = -1;
				}
				// A final check by store id over the repaired store array, after the map reads and
				// clerk changes. A later slot that repeats an earlier store's id is detached the
				// same way as in the passes above.
				for (int storeSlot = 0; storeSlot < playerData.now_store.Length; storeSlot += 1)
				{
					if (playerData.now_store[storeSlot] == null)
					{
						continue;
					}
					storeIds[storeSlot] = playerData.now_store[storeSlot].id_;
					if (kairo.common.cfg.Config.PRINT)
					{
						kairo.unity.util.Log.Info("■AppData.java loadGame() 重複チェック(store_id) i="+storeSlot+", store_id="+playerData.now_store[storeSlot].id_, null);
					}
					if (storeSlot == 0)
					{
						continue;
					}
					for (int earlier = storeSlot - 1; earlier >= 0; earlier -= 1)
					{
						if (storeIds[storeSlot] == storeIds[earlier])
						{
							if (kairo.common.cfg.Config.PRINT)
							{
								kairo.unity.util.Log.Info("■AppData.java loadGame() 重複チェック(store_id) i="+storeSlot+", のnow_store, mapの接続を解除します", null);
							}
							storeIds[storeSlot] = -1;
							playerData.now_store[storeSlot] = null;
							playerData.nowStoreNum = ClampMin(playerData.nowStoreNum-1, 1);
							AppData.maps_[storeSlot] = null;
							this.SetNowStoreIndex(0);
							if (this.mplan_[2].state_ == 2)
							{
								this.mplan_[2].ChangeState(1);
							}
							break;
						}
					}
				}
				// If event 76 has already happened and there are two stores, state 2 of plan 2 is
				// set back to 1 directly rather than through ChangeState.
				if (this.CheckAlreadyEvent(76) && playerData.nowStoreNum == 2 && this.mplan_[2].state_ == 2)
				{
					this.mplan_[2].state_ = 1;
				}
				// The second-phase calls run after every repair above, so they see the final store
				// and map arrays. Each map is passed its own slot.
				this.hm.Deserialize2();
				for (int storeSlot = 0; storeSlot < AppData.maps_.Length; storeSlot += 1)
				{
					if (AppData.maps_[storeSlot] == null)
					{
						continue;
					}
					AppData.maps_[storeSlot].Deserialize2(storeSlot);
				}
				// Position 1's lists are emptied and its clerks are rebuilt from the moved store's
				// kitchen and then hall assignments. The flag is not reset here.
				if (AppData.flg_bugIndex2on1)
				{
					if (this.hm.dishs[1].Size() > 0)
					{
						this.hm.dishs[1].RemoveAllElements();
					}
					if (this.hm.humans_s[1].Size() > 0)
					{
						this.hm.humans_s[1].RemoveAllElements();
					}
					if (this.hm.clerks_s[1].Size() > 0)
					{
						this.hm.clerks_s[1].RemoveAllElements();
					}
					if (this.hm.groups_s[1].Size() > 0)
					{
						this.hm.groups_s[1].RemoveAllElements();
					}
					data.Store store = playerData.now_store[1];
					for (int k = 0; k < store.clerk_kitchen.Length; k += 1)
					{
						if (store.clerk_kitchen[k] == -1)
						{
							continue;
						}
						data.ClerkData cd = this.clerkData_[store.clerk_kitchen[k]];
						this.hm.AddClerk(1, cd.jobInfo_, cd.id_);
					}
					for (int k = 0; k < store.clerk_hall.Length; k += 1)
					{
						if (store.clerk_hall[k] == -1)
						{
							continue;
						}
						data.ClerkData cd = this.clerkData_[store.clerk_hall[k]];
						this.hm.AddClerk(1, cd.jobInfo_, cd.id_);
					}
				}

				// Store parameters are recalculated once the stores, clerks and maps have all been
				// restored.
				data.PlayerData.GetInstance().RefreshStoreParam();
			}
			finally
			{
				// The finally block runs on both success and failure. It closes whichever stream
				// is still open and the record store.
				if (byteArrayInputStream != null)
				{
					byteArrayInputStream.Close();
				}
				byteArrayInputStream = null;
				if (recordStore != null)
				{
					recordStore.CloseRecordStore();
				}
				recordStore = null;
			}
			// These settings are read from save_ after the finally block, so they only run when
			// loading did not throw.
			AppData.canvas_.SetLinearFilterEnable(this.save_.ints[12] == 1);
			// The OLD_LOAD marker logged at the start is cleared in save_ once the load has
			// finished.
			if (this.save_.ints[16] == 1)
			{
				this.save_.ints[16] = 0;
			}
		}
    }

}
