namespace game
{
	public static class GameUtil
	{
		private static readonly System.Random random_ = new System.Random();

		/// <summary> A whole number from 0 up to n-1; 0 when n is 0 or less. </summary>
		public static int Random(int n)
		{
			if (n <= 0) return 0;
			return random_.Next(n);
		}

		/// <summary>
		/// Maps v from inMin..inMax onto outMin..outMax in a straight line, so 5 of 0..10 onto 0..100 gives 50.
		/// With clamp, v is first kept inside the input range. An empty input range gives outMin.
		/// </summary>
		public static int RateConvert(int v, int inMin, int inMax, int outMin, int outMax, bool clamp)
		{
			if (inMax == inMin) return outMin;
			if (clamp)
			{
				int lo = System.Math.Min(inMin, inMax);
				int hi = System.Math.Max(inMin, inMax);
				v = v < lo ? lo : (v > hi ? hi : v);
			}
			return outMin + (int)((long)(v - inMin) * (outMax - outMin) / (inMax - inMin));
		}
	}
}
