/*
 * Builds each area's monthly rainfall factor in rainfallSeed from the rainy-season flags. Run
 * seeds every area on a rainy/dry boundary with +1 or −1. Each Update call then spreads nonzero
 * seeds one step outward, counting up on the rainy side and down on the dry side. Once no zero
 * remains, Update smooths, rescales and squares the values, lowers them by height, and returns
 * true. Month indices are wrapped with Month.Loop first.
 */
using System.Linq;

namespace LivingWorldDX {
	static class RainMaker {
		/// <summary>
		/// はじめに湿った土地を作り、
		/// 近傍の土地を砂漠にしていく
		/// </summary>
		internal static void Run(int month) {
			month = Month.Loop(month);

			for (int a = 0; a < World.areas.GetLength(1); a++) {
				for (int b = 0; b < World.areas.GetLength(0); b++) {
					// An area counts as a boundary when any of its four sides has a different
					// rainy-season value. The nullable comparison treats null as different from
					// both true and false.
					if (Macro.NearCheckAll(b, a, ((f, g) => f.isRainySeason[month] != g.isRainySeason[month]))) {
						if (World.areas[b, a].isRainySeason[month] == true)
							World.areas[b, a].rainfallSeed[month] = 1;
						else World.areas[b, a].rainfallSeed[month] = -1;
					}
				}
			}
		}
		public static bool Update(int month) {
			month = Month.Loop(month);
			//下のif文内でエリアが確定することがある
			NewAgeRain(month);
			//雨を調べる
			bool checkRain = true;
			// Any area still at zero means spreading is unfinished. In that case the method
			// returns false without touching the values, and another Update call is needed.
			for (int a = 0; a < World.areas.GetLength(0); a++) {
				for (int b = 0; b < World.areas.GetLength(1); b++) {
					if (World.areas[a, b].rainfallSeed[month] == 0) {
						checkRain = false;
					}
				}
			}
			if (checkRain) {
				//ここまで来た時点で全てのエリアに湿潤地域が決められている
				float[] average = new float[
				   World.areas.GetLength(0) *
				   World.areas.GetLength(1)
				];
				// Smoothed values go to a separate buffer first, so every average is computed from
				// the unsmoothed seeds. Writing in place would mix already-smoothed neighbours
				// into later averages. The flat index is i + j × the length of dimension 1.
				for (int i = 0; i < World.areas.GetLength(1); i++) {
					for (int j = 0; j < World.areas.GetLength(0); j++) {
						average[i + j * World.areas.GetLength(1)] = Average(j, i, month);
					}
				}
				for (int i = 0; i < World.areas.GetLength(1); i++) {
					for (int j = 0; j < World.areas.GetLength(0); j++) {
						World.areas[j, i].rainfallSeed[month]
							= average[i + j * World.areas.GetLength(1)];
					}
				}
				// Non-negative values map linearly into 0.6 to 1 relative to the largest average.
				// Negative values map through (v − min) / min × 0.6, which is 0 at the minimum.
				// For example, v = −1 with min = −5 gives 4 / −5 × 0.6 = −0.48.
				float max = average.Max();
				float min = average.Min();
				for (int j = 0; j < World.areas.GetLength(0); j++) {
					for (int i = 0; i < World.areas.GetLength(1); i++) {
						if (World.areas[j, i].rainfallSeed[month] >= 0)
							World.areas[j, i].rainfallSeed[month]
								= World.areas[j, i].rainfallSeed[month] / max * (1 - 0.6f) + 0.6f;
						else
							World.areas[j, i].rainfallSeed[month]
								= (World.areas[j, i].rainfallSeed[month] - min) / min * 0.6f;
						// Squaring makes the value non-negative, so −0.48 becomes about 0.23 and 1
						// stays 1.
						World.areas[j, i].rainfallSeed[month] *= World.areas[j, i].rainfallSeed[month];
						//雨季をつくったところ
						if (World.areas[j, i].height >= 0) {
							// Land then loses 0.0002 per unit of height, so a height of 1000 takes
							// off 0.2. Areas with negative height are not reduced.
							World.areas[j, i].rainfallSeed[month] -= World.areas[j, i].height / 10000.0F * 2;
						}

					}
				}
				return true;
			} else return false;
		}
		/// <summary>
		/// Averages the seeds of the four sides, the east and west compass neighbours and the area
		/// itself. Each seed is truncated to an integer, and so is the mean. For example, 3, 3, 2,
		/// 2, 2, 2 and 3 sum to 17, and 17 / 7 ≈ 2.43 becomes 2.
		/// </summary>
		static float Average(int j, int i, int month) {
			float[] average = new float[7];
			Vector a = new Vector(j, i) + new Vector(Angle.Up);
			average[0] = (int)World.areas[a.X, a.Y].rainfallSeed[month];
			a = new Vector(j, i) + new Vector(Angle.Right);
			average[1] = (int)World.areas[a.X, a.Y].rainfallSeed[month];
			a = new Vector(j, i) + new Vector(Angle.Left);
			average[2] = (int)World.areas[a.X, a.Y].rainfallSeed[month];
			a = new Vector(j, i) + new Vector(Angle.Down);
			average[3] = (int)World.areas[a.X, a.Y].rainfallSeed[month];
			a = new Vector(j, i) + new Vector(Compass.East);
			average[4] = (int)World.areas[a.X, a.Y].rainfallSeed[month];
			a = new Vector(j, i) + new Vector(Compass.West);
			average[5] = (int)World.areas[a.X, a.Y].rainfallSeed[month];

			average[6] = (int)World.areas[j, i].rainfallSeed[month];
			return (int)average.Average();
		}
		/// <summary>
		/// Performs one spreading step. Writes go to the copy a, so a seed set in this pass does
		/// not feed its neighbours until the next call, and the front moves one ring per call.
		/// </summary>
		static void NewAgeRain(int month) {
			float[,] a = new float[World.areas.GetLength(0), World.areas.GetLength(1)];
			for (int i = 0; i < World.areas.GetLength(0); i++) {
				for (int j = 0; j < World.areas.GetLength(1); j++) {
					a[i, j] = World.areas[i, j].rainfallSeed[month];
				}
			}
			for (int i = 0; i < World.areas.GetLength(0); i++) {
				for (int j = 0; j < World.areas.GetLength(1); j++) {
					if (World.areas[i, j].rainfallSeed[month] == 0) {
						Vector me = new Vector(i, j);
						// A rainy zero takes the largest neighbouring seed plus one, and a dry
						// zero takes the smallest minus one, so magnitude grows with distance from
						// the boundary; next to a 2, a rainy area becomes 3. When the chosen
						// neighbour value is 0, the area waits for a later pass. A rainy area
						// whose largest neighbour is −1 also ends at 0.
						if (World.areas[i, j].isRainySeason[month] == true) {
							float mix = new float[]{
							   World.areas[(me + new Vector(Angle.Up)).X, (me + new Vector(Angle.Up)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Down)).X, (me + new Vector(Angle.Down)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Left)).X, (me + new Vector(Angle.Left)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Right)).X, (me + new Vector(Angle.Right)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(me.CompasstoAngle(Compass.East))).X, (me + new Vector(me.CompasstoAngle(Compass.East))).Y].rainfallSeed[month],
							   World.areas[(me + new Vector(me.CompasstoAngle(Compass.West))).X, (me + new Vector(me.CompasstoAngle(Compass.West))).Y].rainfallSeed[month]
						}.Max();
							if (mix != 0)
								a[i, j] = mix + 1;
						} else {
							float mix = new float[]{
							   World.areas[(me + new Vector(Angle.Up)).X, (me + new Vector(Angle.Up)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Down)).X, (me + new Vector(Angle.Down)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Left)).X, (me + new Vector(Angle.Left)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(Angle.Right)).X, (me + new Vector(Angle.Right)).Y]    .rainfallSeed[month],
							   World.areas[(me + new Vector(me.CompasstoAngle(Compass.East))).X, (me + new Vector(me.CompasstoAngle(Compass.East))).Y].rainfallSeed[month],
							   World.areas[(me + new Vector(me.CompasstoAngle(Compass.West))).X, (me + new Vector(me.CompasstoAngle(Compass.West))).Y].rainfallSeed[month]
						}.Min();
							if (mix != 0)
								a[i, j] = mix - 1;
						}
					}
				}
			}
			for (int i = 0; i < World.areas.GetLength(0); i++) {
				for (int j = 0; j < World.areas.GetLength(1); j++) {
					World.areas[i, j].rainfallSeed[month] = a[i, j];
				}
			}
		}
		/// <summary>
		/// x and y choose the area, and i and j the screen cell. The seed is used directly as the
		/// overlay alpha, so drawing before Update returns true shows the signed step counts.
		/// </summary>
		internal static void Draw(int x, int y, int i, int j, int month) {
			Vector me = new Vector(x, y);
			month = Month.Loop(month);
			float alpha = World.areas[me.X, me.Y].rainfallSeed[month];
			WorldDrawer.DrawAlpha(i, j, FCColor.GetColor(3, 0), alpha, 1);

		}
	}
}
