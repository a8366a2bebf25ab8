/*
 * Finds shortest paths over a map's move nodes with Dijkstra's algorithm, using each MoveNode's
 * done, cost and from fields as search state. SetRouteMain first tries the map's route cache.
 * Otherwise it resets the nodes, runs Search_main from the start, walks the from links back from
 * the goal into the output vector, and caches that result. map.node, which LoadNodeData fills from
 * map.move_node, is the set searched.
 */
using System;
using java.lang;
using java.util;
using main;
using kairo.unity.ui;
using data;
using kairo.unity.util;
using kairo.common.cfg;

namespace game
{
	public class RouteSearch
	{
		public AppData apdat_;
		public Canvas canvas_;
		
		public const bool DEBUG_ROUTESEARCH_LOG = false;
		
		
		public Vector nodeList = new Vector();

		public RouteSearch()
		{
			apdat_		=	AppData.GetInstance();
			canvas_		=	Canvas.GetInstance();
		}

		public static RouteSearch instance = null;
		public static RouteSearch GetInstance()
		{
			if(instance==null){
				instance = new RouteSearch();
			}
			return instance;
		}
		public void LoadNodeData(Map map)
		{
			if(map.node.Size()>0){ 
				map.node.RemoveAllElements();
			}
			for(int i=0;i<map.move_node.Length;i++){
				map.node.AddElement(map.move_node[i]);
			}
		}
		public void ClearNodeData(Map map)
		{
			MoveNode node = null;
			int size = map.node.Size();
			for(int i=0;i<size;i++){
				node = (MoveNode) map.node.ElementAt(i);
				// MaxValue marks a node as not yet reached; without this reset, costs from an
				// earlier search would survive.
				node.cost = int.MaxValue;
				node.done = false;
			}
		}
		public bool Search_main(Map map, MoveNode goal_point, int moveLine_mode)
		{
			try{
				MoveNode p1 = null;
				MoveNode p2 = null;
				int cost_sim = 0;
				while(true){
					p1 = null;
					// The comparison against int.MaxValue is strict, so unreached nodes are never
					// picked and the loop ends with false when the goal cannot be reached.
					int min = int.MaxValue;
					int val = -1;
					MoveNode node = null;
					int size = map.node.Size();
					for(int i=0;i<size;i++){
						node = (MoveNode) map.node.ElementAt(i);
						if(node.done){
							continue;
						}
						if(node.cost < min){
							min = node.cost;
							val = i;
						}
					}
					if(val!=-1){
						p1 = (MoveNode) map.node.ElementAt(val);
					}
					if(p1 == null){
						break;
					}
					p1.done = true;
					// Once the goal is marked done, its cost and from chain are final, so the
					// search stops early.
					if(p1.Equals(goal_point)){
						return true;
					}
					int[] param = null;
					for(int i=0;i<p1.edges_to.Size();i++){
						param = (int[]) p1.edges_toParam.ElementAt(i);
						if((moveLine_mode&param[MoveNode.EDGEP_LINE])==0) continue;
						p2 = (MoveNode) p1.edges_to.ElementAt(i);
						cost_sim = p1.cost+param[MoveNode.EDGEP_COST];
						if(cost_sim < p2.cost){
							p2.cost = cost_sim;
							p2.from = p1;
						}
					}
				}
			}catch(Exception e){
				Log.Info(e);
			}
			return false;
		}
		public MoveNode GetMinNode(Map map)
		{
			int min = int.MaxValue;
			int val = -1;
			int size = map.node.Size();
			MoveNode node = null;
			for(int i=0;i<size;i++){
				node = (MoveNode) map.node.ElementAt(i);
				if(node.done){
					continue;
				}
				if(node.cost < min){
					min = node.cost;
					val = i;
				}
			}
			if(val==-1){
				return null;
			}
			return (MoveNode) map.node.ElementAt(val);
		}
		// 経路を入れてinsertしてく
		public bool SetRouteMain(Map map, MoveNode start_point, MoveNode goal_point, Vector out_ret, int moveLine_mode, Human human
		){
			long st = 0, et = 0;
			bool ck = false;
			// The cache is keyed by each neighbour of the start, the goal and the human's job. The
			// first hit is appended as-is and no search runs.
			for(int i=0;i<start_point.edges_to.Size();i++){
				MoveNode p = (MoveNode) start_point.edges_to.ElementAt(i);
				int[] nodes = map.ChCacheRoute(p, goal_point, human.job);
				if(nodes!=null){
					for(int j=0;j<nodes.Length;j++){
						out_ret.AddElement(new JInteger(nodes[j]));
					}
					return true;
				}
			}
			st = JSystem.CurrentTimeMillis();
			try{
				ClearNodeData(map);
				// Only the start has cost 0, so it is the first node finalized.
				start_point.cost = 0;
				
				st = JSystem.CurrentTimeMillis();
				ck = Search_main(map, goal_point, moveLine_mode);
				et = JSystem.CurrentTimeMillis();
				
				if(Config.DEBUG_CMD){
					PlayerData.GetInstance().RouteSearchAdd(st,et,ck,goal_point,map,start_point,human);
				}
				if(!ck){
					return false;
				}
				// ゴール地点から折り返し地点までたどり直してvector格納
				MoveNode node = goal_point;
				// Each node is inserted at the front. For start S, then A, then goal B, the vector
				// ends as [A, B], without the start.
				while(true){
					if(node.Equals(start_point)){
						break;
					}
					out_ret.InsertElementAt(new JInteger(node.data[MoveNode.INFO_ID]),0);
					node = node.from;
				}
				
				// The route is cached under the property of its first node after the start,
				// together with the job.
				int id = ((JInteger)out_ret.FirstElement()).IntValue();
				MoveNode n = map.move_node[id];
				map.SetCacheRoute(n.data[MoveNode.INFO_PROPERTY], out_ret, human.job);
			}catch(Exception e){
				Log.Info(e);
			}
			return true;
		}
		public void Debug_dispOut_movingData()
		{
		}

	}
}
