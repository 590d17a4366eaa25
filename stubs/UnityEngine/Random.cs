// Stand-in for Unity's Random (UnityEngine): one shared generator; setting Random.seed makes the sequence repeat.
namespace UnityEngine {
	public static class Random {
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed {
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// 0..1, both ends included.
		public static float value { get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); } }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded; min when max is not above it.
		public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }
	}
}
