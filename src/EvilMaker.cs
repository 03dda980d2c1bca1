/*
 * Marks a starting area evil and runs a river from it. Update spreads the flag with MakeBase and
 * returns its Check result.
 */
namespace LivingWorldDX {

	static class EvilMaker {
		internal static void Run(Vector vector) {
			World.areas[vector.X, vector.Y].isEvil = true;
			RiverMaker.MountaintoSea(vector, true);
		}

		internal static bool Update() {
			var m = new MakeBase(
				f => !f.isEvil,
				(f, g) => {
					f.isEvil = g.isEvil;
					return f;
				});
			m.Update();
			return m.Check();
		}
	}
}
