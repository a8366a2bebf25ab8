using kairo.unity.util;

namespace data
{
	/// <summary>
	/// A store's floor plan, read by game.Map. Each list is written as EventData scripts are ("a,b&amp;c,d"):
	/// nodes {id, property, x, y, cell, option, ln_older}; edges {from, to, line bits, cost}, walkable both ways;
	/// tables {index, furniture set, side-0 node, side-1 node, extension needed}; kitchen anime positions
	/// {kit anime id, x, z, address}; chips {width, height, chip id...} row by row.
	/// </summary>
	public class Layout : BaseData
	{
		public string name_;
		public int[][] node_;
		public int[][] edge_;
		public int[][] table_;
		public int[][] kitanime_;
		public int[] chip_;
		public int init_state_;

		/// <summary> 0 while the layout is not owned. </summary>
		public int state_;

		public Layout()
		{
		}

		/// <summary> Columns are id, name, nodes, edges, tables, kitchen anime positions, chips and the starting state. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.node_ = EventData.ReadScript(v[index++]);
			this.edge_ = EventData.ReadScript(v[index++]);
			this.table_ = EventData.ReadScript(v[index++]);
			this.kitanime_ = EventData.ReadScript(v[index++]);
			this.chip_ = EventData.ReadScript(v[index++])[0];
			this.init_state_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			state_ = init_state_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = StreamUtil.ReadShort(stream);
		}
	}
}
