/*
 * Mirrors values above 1 back under 1 and clamps negatives to zero, so 1.3 becomes 0.7.
 */
namespace LivingWorldDX {
	static class DramaticAngle {
		internal static float Normalize(float f) {
			if (f > 1) f = 2 - f;
			if (f < 0) f = 0;
			return f;
		}
	}
}
