using java.util;
using kairo.unity.m3d4.util3d;
using kairo.unity.util;
using data;

namespace game
{
	/// <summary>
	/// A store's floor built from its data.Layout: the move-node graph, the tables (SetMath), the kitchen anime
	/// positions and the chip grid. Each map slot index is also its nowStoreIndex.
	/// </summary>
	public class Map
	{
		/// <summary> World size of one sub-cell; a tile has MoveNode.DIV_NUM of them each way. </summary>
		public const int SUB_CELL = Camera.TILE / 4;
		public const int KITANIME_NUM = 6;

		public int nowStoreIndex;
		public MoveNode[] move_node;
		public Vector node = new Vector();
		public SetMath[] setmath_node;
		public Vector ps_entrance = new Vector();
		public Vector ps_regi = new Vector();
		public Vector[] kitanime_pos = new Vector[KITANIME_NUM];
		public Vector[] kitanime_address = new Vector[KITANIME_NUM];
		public Vector kitanime_task = new Vector();
		public MapChip[] chips_;
		public int chipW_;
		public int flag_;
		/// <summary> Routes found before: {first node property, job, node ids...}. </summary>
		private Vector routeCache_ = new Vector();

		public Map(int index)
		{
			main.AppData apdat = main.AppData.GetInstance();
			Store store = PlayerData.GetInstance().now_store[index];
			Layout layout = apdat.layout_[store.layout_id_];
			nowStoreIndex = index;

			int maxId = 0;
			for (int i = 0; i < layout.node_.Length; i++) maxId = System.Math.Max(maxId, layout.node_[i][0]);
			move_node = new MoveNode[maxId + 1];
			for (int i = 0; i < layout.node_.Length; i++)
			{
				int[] n = layout.node_[i];
				MoveNode mn = new MoveNode();
				mn.data[MoveNode.INFO_ID] = n[0];
				mn.data[MoveNode.INFO_PROPERTY] = n[1];
				mn.data[MoveNode.INFO_X] = n[2];
				mn.data[MoveNode.INFO_Y] = n[3];
				mn.data[MoveNode.INFO_CELL] = n[4];
				mn.option = n[5];
				mn.ln_older = n[6];
				mn.global_pos.x_ = (n[2] * MoveNode.DIV_NUM + n[4] % MoveNode.DIV_NUM) * SUB_CELL;
				mn.global_pos.z_ = (n[3] * MoveNode.DIV_NUM + n[4] / MoveNode.DIV_NUM) * SUB_CELL;
				Camera.ConvertGlobalToScreen(mn.global_pos, mn.screen_pos);
				move_node[n[0]] = mn;
			}
			for (int i = 0; i < layout.edge_.Length; i++)
			{
				int[] e = layout.edge_[i];
				AddEdge(move_node[e[0]], move_node[e[1]], e[2], e[3]);
				AddEdge(move_node[e[1]], move_node[e[0]], e[2], e[3]);
			}

			// Tables that need a larger extension than the store has are left out.
			Vector tables = new Vector();
			for (int i = 0; i < layout.table_.Length; i++)
			{
				int[] t = layout.table_[i];
				if (t[4] > store.extend_num) continue;
				SetMath sm = new SetMath();
				sm.index = tables.Size();
				sm.furniture_set = apdat.furnitureSet_[t[1]];
				sm.toTable_node[0] = move_node[t[2]];
				sm.toTable_node[1] = move_node[t[3]];
				sm.toTable_node[0].belong_setMath = sm;
				sm.toTable_node[1].belong_setMath = sm;
				tables.AddElement(sm);
			}
			setmath_node = new SetMath[tables.Size()];
			for (int i = 0; i < setmath_node.Length; i++) setmath_node[i] = (SetMath)tables.ElementAt(i);

			for (int i = 0; i < KITANIME_NUM; i++)
			{
				kitanime_pos[i] = new Vector();
				kitanime_address[i] = new Vector();
			}
			for (int i = 0; i < layout.kitanime_.Length; i++)
			{
				int[] k = layout.kitanime_[i];
				Vector3D p = new Vector3D();
				p.x_ = k[1];
				p.z_ = k[2];
				kitanime_pos[k[0]].AddElement(p);
				kitanime_address[k[0]].AddElement(new java.lang.JInteger(k[3]));
				// The pulley keeps one task per position, which the clerks turn.
				if (k[0] == 1)
				{
					kitanime_task.AddElement(new int[] { 1, kitanime_pos[1].Size() - 1, k[3], 0, 0 });
				}
			}

			chipW_ = layout.chip_[0];
			chips_ = new MapChip[layout.chip_[0] * layout.chip_[1]];
			for (int i = 0; i < chips_.Length; i++)
			{
				chips_[i] = new MapChip(i % chipW_, i / chipW_);
				chips_[i].SetModelId(layout.chip_[2 + i]);
			}
		}

		private static void AddEdge(MoveNode from, MoveNode to, int line, int cost)
		{
			from.edges_to.AddElement(to);
			from.edges_toParam.AddElement(new int[] { line, cost });
		}

		public MoveNode GetObj(int id)
		{
			return move_node[id];
		}

		/// <summary> Nodes of that property in id order; with inStore only those joined to the floor by an edge. </summary>
		public Vector GetMoveNodeFromProperty(int property, bool inStore)
		{
			Vector v = new Vector();
			for (int i = 0; i < move_node.Length; i++)
			{
				MoveNode mn = move_node[i];
				if (mn == null || mn.data[MoveNode.INFO_PROPERTY] != property) continue;
				if (inStore && mn.edges_to.Size() == 0) continue;
				v.AddElement(mn);
			}
			return v;
		}

		/// <summary> The plain floor nodes, where an idle clerk may stand. </summary>
		public Vector GetMoveNodeInStore()
		{
			return GetMoveNodeFromProperty(MoveNode.PROPERTY_NORMAL, true);
		}

		/// <summary> The table's node on that side first, then the other side's. </summary>
		public MoveNode[] GetMoveNodeOnTable(SetMath sm, int side, int job)
		{
			return new MoveNode[] { sm.toTable_node[side], sm.toTable_node[1 - side] };
		}

		/// <summary> A route found before that starts at p and ends at goal, for the same job; null if none. </summary>
		public int[] ChCacheRoute(MoveNode p, MoveNode goal, int job)
		{
			for (int i = 0; i < routeCache_.Size(); i++)
			{
				int[] r = (int[])routeCache_.ElementAt(i);
				if (r[0] == p.data[MoveNode.INFO_PROPERTY] && r[1] == job && r[2] == p.data[MoveNode.INFO_ID] && r[r.Length - 1] == goal.data[MoveNode.INFO_ID])
				{
					int[] nodes = new int[r.Length - 2];
					System.Array.Copy(r, 2, nodes, 0, nodes.Length);
					return nodes;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps a route that begins at a street node: every start beside it enters the same way. A route from any
		/// other node could be a detour from a start beside it, and is not kept.
		/// </summary>
		public void SetCacheRoute(int property, Vector route, int job)
		{
			if (property != MoveNode.PROPERTY_LINENODE_APPEAR && property != MoveNode.PROPERTY_LINENODE_MOVE && property != MoveNode.PROPERTY_LINENODE_APPEAR2) return;
			int[] r = new int[route.Size() + 2];
			r[0] = property;
			r[1] = job;
			for (int i = 0; i < route.Size(); i++) r[2 + i] = ((java.lang.JInteger)route.ElementAt(i)).IntValue();
			routeCache_.AddElement(r);
		}

		/// <summary> Table count and each table's state, the kitchen anime tasks and the map flags. </summary>
		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, setmath_node.Length);
			for (int i = 0; i < setmath_node.Length; i++)
			{
				StreamUtil.WriteShort(os, (short)setmath_node[i].state);
			}
			StreamUtil.WriteInt(os, kitanime_task.Size());
			for (int i = 0; i < kitanime_task.Size(); i++)
			{
				int[] t = (int[])kitanime_task.ElementAt(i);
				for (int j = 0; j < 5; j++) StreamUtil.WriteInt(os, t[j]);
			}
			StreamUtil.WriteInt(os, flag_);
		}

		/// <summary>
		/// A saved table count other than this layout's means the save was made for another extension: it reads past
		/// the rest of the record, so the stream stays at the next entry, and throws.
		/// </summary>
		public void Deserialize(java.io.InputStream s)
		{
			int num = StreamUtil.ReadInt(s);
			if (num != setmath_node.Length)
			{
				ReadPast(s, num);
				throw new System.IO.InvalidDataException("map " + nowStoreIndex + ": " + num + " tables saved, " + setmath_node.Length + " in the layout");
			}
			for (int i = 0; i < num; i++)
			{
				setmath_node[i].state = StreamUtil.ReadShort(s);
			}
			kitanime_task.RemoveAllElements();
			int n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++)
			{
				int[] t = new int[5];
				for (int j = 0; j < 5; j++) t[j] = StreamUtil.ReadInt(s);
				kitanime_task.AddElement(t);
			}
			flag_ = StreamUtil.ReadInt(s);
		}

		/// <summary> Reads past one saved map, for a slot whose map is not loaded. </summary>
		public static void Skip(java.io.InputStream s)
		{
			ReadPast(s, StreamUtil.ReadInt(s));
		}

		/// <summary> Reads past the rest of a saved map whose table count num has been read. </summary>
		private static void ReadPast(java.io.InputStream s, int num)
		{
			for (int i = 0; i < num; i++) StreamUtil.ReadShort(s);
			int tasks = StreamUtil.ReadInt(s);
			for (int i = 0; i < tasks * 5 + 1; i++) StreamUtil.ReadInt(s);
		}

		/// <summary> After the people are loaded: each table learns again which seated customer uses it. </summary>
		public void Deserialize2(int index)
		{
			Vector humans = main.AppData.GetInstance().hm.GetHumans_s(index);
			for (int i = 0; i < humans.Size(); i++)
			{
				Human h = (Human)humans.ElementAt(i);
				if (h.use_tableSetMath == null || h.state == 10) continue;
				if (h.group != null && h.group.leader != h) continue;
				h.use_tableSetMath.SetUsingCustomer(h);
			}
		}
	}
}
