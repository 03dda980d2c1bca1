/*
 * Decides which areas have a rainy season in a given month. Run sets the flag only on coasts and
 * plate boundaries. Update copies flags into unset areas through MakeBase, and Draw shades the
 * rainy areas.
 */
using System;

namespace LivingWorldDX {
	static class RainySeasonMaker {
		/// <summary>
		/// はじめに湿った土地を作り、
		/// 近傍の土地を砂漠にしていく
		/// </summary>
		internal static void Run(int month) {
			month = Month.Loop(month);
			for (int a = 0; a < World.areas.GetLength(1); a++) {
				for (int b = 0; b < World.areas.GetLength(0); b++) {
					if (World.areas[b,a].isCoast || Macro.NearCheckAll(b, a, ((me, other) => me.plateNumber != other.plateNumber))) {
						// The cosine argument is culminationAltitude × 2π. A positive cosine with
						// EastTilt ≥ 0, or a non-positive one with EastTilt < 0, gives a rainy
						// season. For example, 0.5 gives cos π = −1, so that area is rainy only
						// when EastTilt is negative.
						if (Math.Cos(World.areas[b, a].culminationAltitude[Month.Loop(month)] * Math.PI / 2 * 4) > 0)
							if (World.areas[b, a].EastTilt >= 0)
								//東で勾配で正で違う
								World.areas[b, a].isRainySeason[month] = true;
							else
								//東で勾配で正でない
								World.areas[b, a].isRainySeason[month] = false;
						else
						if (World.areas[b, a].EastTilt >= 0)
							//東で勾配で負で違う
							World.areas[b, a].isRainySeason[month] = false;
						else
							//東で勾配で負でない
							World.areas[b, a].isRainySeason[month] = true;
					}
				}
			}
		}
		public static bool Update(int a) {
			a = Month.Loop(a);
			var m = new MakeBase(
				 f => f.isRainySeason[a] == null,
				 (f, g) => {
					 f.isRainySeason[a] = g.isRainySeason[a];
					 return f;
				 });
			m.Update();
			return m.Check();
		}
		internal static void Draw(int x, int y, int i, int j, int month) {
			Vector me = new Vector(x, y);
			month = Month.Loop(month);
			float alpha = World.areas[me.X, me.Y].isRainySeason[month] == true
				? 0.5f
				: 0f;
			WorldDrawer.DrawAlpha(i, j, FCColor.GetColor(3, 0), alpha, 1);
		}
	}
}
