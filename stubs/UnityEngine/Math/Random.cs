// Stand-in for UnityEngine's Random: one shared generator; int Range excludes max, float Range includes it.
namespace UnityEngine {
	public static class Random {
		private static readonly System.Random generator = new System.Random();

		public static float value {
			get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
		}

		public static int Range(int min, int max) {
			if (max <= min) {
				return min;
			}
			return generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}
	}
}
