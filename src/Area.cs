/*
 * Holds the per-cell state of the world grid and derives biomes from it. Each Area in World.areas
 * carries terrain flags, height, tilt and wind values, monthly climate arrays of length
 * Define.MONTHS, and the indices of the castles that cover it. BiomeMaker.Run walks the whole
 * grid. For each cell it turns the monthly rainfallSeed and temperature into rainfall, then picks
 * a biome from isRiver and height, so those fields must be filled before it runs. BiomeMaker.Draw
 * reads only the stored biome, while areacolor and CastleNum recompute their results on every
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DxLibDLL;

namespace LivingWorldDX
{
    internal class Area
    {
        //地理的特徴
        public float latitude;
        public bool isSea;
        public bool isCoast;
        public bool isIsland;
        public bool isRiver;
        public bool isBridge;
        public bool isVillage;
        public int TowerHeight;
        public bool isEvil;
        //地形テーブル更新で変動するもの
        public int height;
        //概形テーブル生成で変動するもの
        public float NorthTilt;
        public float EastTilt;
        public float UpTilt;
        public float LeftTilt;
        public float EastWind;
        public float UpWind;
        public float LeftWind;
        public float SurfaceAbsorb;
        //大気循環
        public int? plateNumber = null;
        public bool? isSeaMaking = null;
        //火山帯
        public MacroStatue? macroStatue = null;
        //気候帯
        public float[] daylightTime = Enumerable.Repeat(0.0f, Define.MONTHS).ToArray();
        public float[] culminationAltitude = Enumerable.Repeat(0.0f, Define.MONTHS).ToArray();
        public float[] SurfaceTemperature = Enumerable.Repeat(0.0f, Define.MONTHS).ToArray();
        public float[] temperature = Enumerable.Repeat(0.0f, Define.MONTHS).ToArray();
        public float atmosphere = 1013.0f;
        /// <summary>
        /// isRainySeason starts with every month null, unlike the float arrays above and below,
        /// which start at zero.
        /// </summary>
        public bool?[] isRainySeason = new bool?[Define.MONTHS];
        public float[] rainfallSeed = Enumerable.Repeat(0f, Define.MONTHS).ToArray();
        public float[] rainfall = Enumerable.Repeat(0f, Define.MONTHS).ToArray();
        public Biome biome;
        public Koppen koppen;
        //settlement
        public bool isRoad;
        /// <summary>
        /// Holds indices into World.CastleList. Builder.Castle and Builder.Tower append one for
        /// each castle or tower whose footprint reaches this cell.
        /// </summary>
        public List<int> inCastle = new List<int>(); //いくつかの城域と重なることあり得る

        /// <summary>
        /// Returns -1 when no castle covers the cell. Otherwise it picks the covering castle whose
        /// position.ToInt() is largest, and on a tie the earlier entry in inCastle wins, since only
        /// a strictly greater value replaces it.
        /// </summary>
        internal int CastleNum
        {
            get
            {
                if (inCastle.Count() == 0) return -1;
                var result = inCastle[0];
                foreach (int num in inCastle)
                {
                    if (World.CastleList[num].position.ToInt() > World.CastleList[result].position.ToInt()) result = num;
                }
                return result;
            }
        }
        /// <summary>
        /// Tests run in a fixed order and the first match wins. An evil cell is Red even when it is
        /// sea, and a cell whose warmest month is below ZERO_C + 10 is White even when it is under
        /// water or a river. After that, negative height or a river gives Blue, the four dry Koppen
        /// B classes give Yellow, and everything else is Green.
        /// </summary>
        internal AreaColor areacolor
        {
            get
            {
                if(isEvil) return AreaColor.Red;
                if (temperature.Max() < Define.ZERO_C + 10) return AreaColor.White;
                if (height < 0) return AreaColor.Blue;
                if (isRiver) return AreaColor.Blue;
                if (koppen == Koppen.BWh || koppen == Koppen.BWk || koppen == Koppen.BSh || koppen == Koppen.BSk) return AreaColor.Yellow;
                return AreaColor.Green;
            }
        }
    }
    static class BiomeMaker
    {
        internal static void Run()
        {
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                {
                    for (int k = 0; k < Define.MONTHS; k++)
                    {
                        // Scales the seed by a temperature factor and by 4000 spread over the
                        // months. For example, a seed of 1 in a month 30 above ZERO_C gives (30 +
                        // 20) / 50 = 1, so rainfall is 4000 / MONTHS. At 20 below ZERO_C the
                        // factor is 0.
                        World.areas[i, j].rainfall[k] = World.areas[i, j].rainfallSeed[k] *
                            (World.areas[i, j].temperature[k] - Define.ZERO_C + 20f) / 50f
                            * 4000f / Define.MONTHS;
                        // Anything colder than 20 below ZERO_C makes the factor negative, so the
                        // result is clamped to zero.
                        if (World.areas[i, j].rainfall[k] < 0) World.areas[i, j].rainfall[k] = 0;
                    }
                    World.areas[i, j].biome = SetState(i, j);
                }
            }
        }

        /// <summary>
        /// A river wins over any height. Heights from 0 to 3000 inclusive give Biome.none, exactly
        /// 4000 is alpine, and exactly -1000 is shallow_sea.
        /// </summary>
        private static Biome SetState(int x, int y)
        {
            if (World.areas[x, y].isRiver) return Biome.river;
            if (World.areas[x, y].height > 4000) return Biome.super_alpine;
            if (World.areas[x, y].height > 3000) return Biome.alpine;
            if (World.areas[x, y].height < -1000) return Biome.sea;
            if (World.areas[x, y].height < 0) return Biome.shallow_sea;
            return Biome.none;
        }

        /// <summary>
        /// Only the alpine biome draws a glyph. Sea is listed but draws nothing, every other biome
        /// produces no output, and each alpine call builds a new ColorList.
        /// </summary>
        internal static void Draw(int i, int j)
        {
            switch (World.areas[i, j].biome)
            {
                case Biome.sea:
                    break;
                case Biome.alpine:
                    WorldDrawer.DrawStr(i, j, new ColorList().YOUNG_OROGEN_COLOR, "山", false);
                    break;
            }

        }
    }
}
