
/*
 * Joins page-path segments with "/", so ("menu","top") becomes "menu/top" and no segments give an
 * empty path, then forwards that one path with the fixed or given id to kairo.unity's tracker.
 */
namespace analytics
{
	public class AnalyticsTracker
	{
		private const string PROPERTY_ID="UA-00000000-0";
		
		public static void TrackPageView(bool packageName, params string[] p)
		{
			TrackPageViewId(packageName, PROPERTY_ID, p);
		}
		
		public static void TrackPageViewId(bool packageName, string id, params string[] p)
		{
			string s=string.Empty;
			for(int n=0; n<p.Length; ++n){
				if(n!=0){
					s+="/";
				}
				s+=p[n];
			}
			kairo.unity.analytics.AnalyticsTracker.TrackPageView(packageName, id, new string[]{s});
		}
		
		public static void DispatchPageView()
		{
		}
	}
}
