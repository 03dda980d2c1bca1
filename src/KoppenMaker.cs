/*
 * Assigns every area a Köppen-style climate class from its monthly temperature and rainfall
 * arrays, and draws the class name on land. Run visits every cell and stores what SetState
 * returns. SetState first picks the temperature group, then the wet-season pattern, and asks
 * BCheck whether the area is too dry; if it is, BClass returns a desert or steppe class instead.
 * Temperatures are compared in kelvin, so 283.15, 291.15 and 295.15 stand for 10, 18 and 22 °C.
 */
using System;
using System.Linq;

namespace LivingWorldDX {
	class KoppenMaker {

		internal static void Run() {
			// Run must come after each area's temperature and rainfall arrays are filled. It
			// overwrites the class of every area, water areas included.
			for (int i = 0; i < World.areas.GetLength(0); i++) {
				for (int j = 0; j < World.areas.GetLength(1); j++) {
					World.areas[i, j].koppen = SetState(i, j);
				}
			}
		}
		/// <summary>
		/// 例外はf-型の樹林されたアルプス
		/// </summary>
		static Koppen SetState(int x, int y) {

			// Temperature groups are tested in this order. A warmest month below 10 °C gives E,
			// which is EF when it is not above Define.ZERO_C. A coldest month at 18 °C or more
			// gives A, a coldest month at or above Define.ZERO_C gives C, and anything else gives
			// D. Within A, a driest month of at least 60 gives f, and one above the 100 − 0.04 ×
			// total line gives m, checked with the s dryness limit; otherwise the area is w. The E
			// branch never consults BCheck, so polar areas are never B.
			if (World.areas[x, y].temperature.Max() < 283.15f) {
				if (World.areas[x, y].temperature.Max() <= Define.ZERO_C)
					return Koppen.EF;
				else
					return Koppen.ET;
			} else if (World.areas[x, y].temperature.Min() >= 291.15f) {/*Aw-typeをつくる*/
				// For example, with a yearly total of 1500 the threshold is 100 − 0.04 × 1500 = 40.
				if (World.areas[x, y].rainfall.Min() >= 60f)
					if (BCheck(World.areas[x, y], RainType.f)) return BClass(World.areas[x, y], RainType.f);
					else return Koppen.Af;
				else if (World.areas[x, y].rainfall.Min() > 100.0 - 0.04 * World.areas[x, y].rainfall.Sum())
					if (BCheck(World.areas[x, y], RainType.s)) return BClass(World.areas[x, y], RainType.s);
					else return Koppen.Am;
				else
					if (BCheck(World.areas[x, y], RainType.w)) return BClass(World.areas[x, y], RainType.w);
				else return Koppen.Aw;
			} else if (World.areas[x, y].temperature.Min() >= Define.ZERO_C) {
				// This is the index of the first wettest month, since IndexOf returns the first
				// match on ties. Temperature is read at the same index, so both arrays must follow
				// the same month order.
				int a = Array.IndexOf(World.areas[x, y].rainfall, World.areas[x, y].rainfall.Max());
				// Summer-wet test: the wettest month is at least as warm as the yearly mean and
				// holds at least ten times the driest month's rain. For example, 200 against 15
				// passes because 150 ≤ 200. The s test below needs a cooler wettest month, a
				// wettest month of at least three times the driest, and a driest month under 30.
				// Everything else falls to f.
				if (World.areas[x, y].temperature[a] >= World.areas[x, y].temperature.Average()
					&& 10f * World.areas[x, y].rainfall.Min() <= World.areas[x, y].rainfall.Max()) {
					// Dryness is checked before the a/b/c split, so a dry area becomes B even when
					// its temperatures fit C. The split is: warmest month at 22 °C or more gives
					// a; otherwise more than four months (five or more) at 10 °C or above gives b;
					// else c.
					if (BCheck(World.areas[x, y], RainType.w)) return BClass(World.areas[x, y], RainType.w);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Cwa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Cwb;
					else return Koppen.Cwc;
				} else if (World.areas[x, y].temperature[a] < World.areas[x, y].temperature.Average()
					&& 3f * World.areas[x, y].rainfall.Min() <= World.areas[x, y].rainfall.Max()
					&& World.areas[x, y].rainfall.Min() < 30f) {
					if (BCheck(World.areas[x, y], RainType.s)) return BClass(World.areas[x, y], RainType.s);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Csa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Csb;
					else return Koppen.Csc;

				} else {
					// f is the fallback, so rain that is evenly spread, or that fails both
					// seasonal tests, lands here.
					if (BCheck(World.areas[x, y], RainType.f)) return BClass(World.areas[x, y], RainType.f);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Cfa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Cfb;
					else return Koppen.Cfc;
				}
			} else {
				// These are the same steps as the C branch, reached when the coldest month is
				// below Define.ZERO_C; only the returned letters differ.
				int a = Array.IndexOf(World.areas[x, y].rainfall, World.areas[x, y].rainfall.Max());
				if (World.areas[x, y].temperature[a] >= World.areas[x, y].temperature.Average()
					&& 10f * World.areas[x, y].rainfall.Min() <= World.areas[x, y].rainfall.Max()) {
					if (BCheck(World.areas[x, y], RainType.w)) return BClass(World.areas[x, y], RainType.w);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Dwa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Dwb;
					else return Koppen.Dwc;
				} else if (World.areas[x, y].temperature[a] < World.areas[x, y].temperature.Average()
					&& 3f * World.areas[x, y].rainfall.Min() <= World.areas[x, y].rainfall.Max()
					&& World.areas[x, y].rainfall.Min() < 30f) {
					if (BCheck(World.areas[x, y], RainType.s)) return BClass(World.areas[x, y], RainType.s);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Dsa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Dsb;
					else return Koppen.Dsc;

				} else {
					if (BCheck(World.areas[x, y], RainType.f)) return BClass(World.areas[x, y], RainType.f);
					else if (World.areas[x, y].temperature.Max() >= 295.15f)
						return Koppen.Dfa;
					else if (World.areas[x, y].temperature.Count(s => s >= 283.15f) > 4)//10℃(283.15K)は月平均気温
						return Koppen.Dfb;
					else return Koppen.Dfc;
				}
			}
		}
		/// <summary>
		/// An area is dry when its yearly total falls below 20 × (mean temperature above
		/// Define.ZERO_C + offset), with offset 7 for f, 14 for w and 0 for s. For example, a mean
		/// 20 degrees above Define.ZERO_C gives limits of 540, 680 and 400. Any other rain type is
		/// never dry.
		/// </summary>
		static bool BCheck(Area area, RainType a) {
			if (a == RainType.f)
				return area.rainfall.Sum() < 20* (area.temperature.Average() - Define.ZERO_C+7);
			else if (a == RainType.w)
				return area.rainfall.Sum() < 20 * (area.temperature.Average() - Define.ZERO_C + 14f);
			else if (a == RainType.s)
				return area.rainfall.Sum() < 20*(area.temperature.Average() - Define.ZERO_C);
			else return false;
		}

		/// <summary>
		/// Maps each class to a Japanese display label. The three Dw classes share one label, as do
		/// the three Ds classes, and any value not listed gets the default label.
		/// </summary>
		internal static string GetStrings(Koppen koppen) {
			switch (koppen) {
				case Koppen.Af:
					return "ねったいうりん";
				case Koppen.Am:
					return "ねったいモンスーン";
				case Koppen.Aw:
					return "サバンナ";

				case Koppen.BWh:
					return "ねったいさばく";
				case Koppen.BWk:
					return "おんたいさばく";

				case Koppen.BSh:
					return "ねったいステップ";
				case Koppen.BSk:
					return "おんたいステップ";

				case Koppen.Csa:
					return "オリーブ";
				case Koppen.Csb:
					return "ちちゅうかい";
				case Koppen.Csc:
					return "エリカ";

				case Koppen.Cwa:
					return "おんたいかう";
				case Koppen.Cwb:
					return "アンデス";
				case Koppen.Cwc:
					return "アフリカこうげん";

				case Koppen.Cfa:
					return "おんだんしつじゅん";
				case Koppen.Cfb:
					return "せいがんかいよう";
				case Koppen.Cfc:
					return "かいようせいあかんたい";

				case Koppen.Dfa:
					return "さっぽろ";
				case Koppen.Dfb:
					return "かるいざわ";
				case Koppen.Dfc:
					return "ヤクーツク";

				case Koppen.Dwa:
					return "タイガ";
				case Koppen.Dwb:
					return "タイガ";
				case Koppen.Dwc:
					return "タイガ";

				case Koppen.Dsa:
					return "こうちちちゅうかい";
				case Koppen.Dsb:
					return "こうちちちゅうかい";
				case Koppen.Dsc:
					return "こうちちちゅうかい";

				case Koppen.EF:
					return "ひょうせつ";
				case Koppen.ET:
					return "ツンドラ";
				default:
					return "そのた";
			}
		}
		/// <summary>
		/// BClass is only called after BCheck has found the area dry, so the result is always a B
		/// class. An unrecognised rain type leaves checkBAll false and yields steppe.
		/// </summary>
		private static Koppen BClass(Area area, RainType a) {
			// The desert limit is half of the BCheck limit for the same rain type. For example, a
			// mean of 20 °C with type f gives 10 × 27 = 270.
			bool checkBAll = false;
			if (a == RainType.f)
				if (area.rainfall.Sum() < 10 * (area.temperature.Average() - Define.ZERO_C + 7)) checkBAll = true;
			if (a == RainType.w)
				if (area.rainfall.Sum() < 10 * (area.temperature.Average() - Define.ZERO_C + 14)) checkBAll = true;
			if (a == RainType.s)
				if (area.rainfall.Sum() < 10 * (area.temperature.Average() - Define.ZERO_C)) checkBAll = true;

			if (checkBAll) {
				// Hot versus cold is decided by the yearly mean at 18 °C, not by the coldest month
				// as in the A test.
				if (area.temperature.Average() >= 291.15f)
					return Koppen.BWh;
				else return Koppen.BWk;
			} else if (area.temperature.Average() >= 291.15f)
				return Koppen.BSh;
			else return Koppen.BSk;
		}
		/// <summary>
		/// i and j pick the area, while drawX and drawY pick the screen spot. Areas with negative
		/// height are skipped. The enum name is drawn, not the GetStrings label.
		/// </summary>
		internal static void Draw(int i, int j, int drawX, int drawY) {
			Vector me = new Vector(i, j);
			if (World.areas[me.X, me.Y].height < 0)
				return;
			WorldDrawer.DrawStr(drawX, drawY, FCColor.GetColor(3, 0), World.areas[me.X, me.Y].koppen.ToString(), true);

		}
	}
}
