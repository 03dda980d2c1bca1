/*
 * Holds the shared constants and enums for world generation, climate and drawing, as compile-time
 * values with no state or methods. The enums name plate terrain kinds, climate classes, rain
 * patterns, generation stages and palette columns. Define groups grid and window sizes, terrain
 * heights, seed ranges and climate factors. Several values agree only by arithmetic, noted beside
 * them, and nothing here checks that they stay in step.
 */
namespace LivingWorldDX
{
    /// <summary>
    /// Five area colours; Max follows them with the value 5, the count of the colours before it.
    /// </summary>
    internal enum AreaColor
    {
        Red = 0,
        Yellow,
        Green,
        Blue,
        White,
        Max
    }

    /// <summary>
    /// FCColor hue columns, by the palette colour each one holds.
    /// </summary>
    internal enum Color
    {
        /// <summary>
        /// The values skip 3 to 5, 9 and 11, so this enum is not a dense range and cannot be walked
        /// or used as an array index without gaps.
        /// </summary>
        White = 0,
        Navy = 1,
        Blue = 2,
        Red = 6,
        Orange = 7,
        Yellow = 8,
        Green = 10,
        Cyan = 12
    }

    /// <summary>
    /// Members are lower-case; none is 0 and so is the default of an unset Biome field.
    /// </summary>
    internal enum Biome
    {
        none,
        alpine,
        super_alpine,
        river,
        sea,
        shallow_sea,
        deep_sea
    }

    static class Define
    {
        /// <summary>
        /// The world grid is 64 by 64 areas; at AREA_DRAW_SIZE 8 pixels per area that is 512 by 512
        /// pixels, the same as WIN_W, WIN_H, MAP_SIZE_X and MAP_SIZE_Y.
        /// </summary>
        public const int WORLD_SIZE_X = 64;
        public const int WORLD_SIZE_Y = 64;


        /// <summary>
        /// Side in pixels of one drawn area; every method in WorldDrawer multiplies cell
        /// coordinates by it.
        /// </summary>
        public const int AREA_DRAW_SIZE = 8;

        /// <summary>
        /// AROUND_WORLD / AREA_LENGTH = 6400000 / 50000 = 128 areas, twice WORLD_SIZE_X.
        /// </summary>
        public const int AROUND_WORLD = 6400000;
        public const int AREA_LENGTH = 50000;

        public const bool RPGMODE = true;

        public const float LOOPTIME = 0.0001f;

        public const int OCEANIC_PLATES = 5;
        public const int CONTINENTAL_PLATES = 10;
        /// <summary>
        /// Written out as 15, which matches 5 oceanic plus 10 continental plates only by hand.
        /// </summary>
        public const int ALL_PLATES = 15;


        /// <summary>
        /// Seed counts come as MIN and MAX pairs, each with MIN no larger than MAX; the oceanic
        /// land pair and the continental sea pair have equal bounds, so those counts are fixed at 1
        /// and 3.
        /// </summary>
        public const int OCEANIC_PLATES_LANDSEED_MAX = 1;
        public const int OCEANIC_PLATES_LANDSEED_MIN = 1;
        public const int OCEANIC_PLATES_SEASEED_MAX = 5;
        public const int OCEANIC_PLATES_SEASEED_MIN = 3;

        public const int CONTINENTAL_PLATES_LANDSEED_MAX = 60;
        public const int CONTINENTAL_PLATES_LANDSEED_MIN = 50;
        public const int CONTINENTAL_PLATES_SEASEED_MAX = 3;
        public const int CONTINENTAL_PLATES_SEASEED_MIN = 3;

        /// <summary>
        /// Base heights whose names match the MacroStatue members: land kinds are zero or above,
        /// sea kinds below zero, from SHELF_HEIGHT -200 down to DEEP_HEIGHT -4000.
        /// </summary>
        public const int CRATON_HEIGHT = 0;
        public const int OLD_OROGEN_HEIGHT = 1000;
        public const int YOUNG_OROGEN_HEIGHT = 2000;
        public const int FLOOR_HEIGHT = -2000;
        public const int SHELF_HEIGHT = -200;
        public const int DEEP_HEIGHT = -4000;

        public const int OLD_OROGEN_MOUNTAIN_HEIGHT = 1000;
        public const int YOUNG_OROGEN_MOUNTAIN_HEIGHT = 1000;

        /// <summary>
        /// RIDGE_HEIGHT is above sea level, while TRENCH_HEIGHT is -4000, the same depth as
        /// DEEP_HEIGHT.
        /// </summary>
        public const int RIDGE_HEIGHT = 1800;
        public const int TRENCH_HEIGHT = -4000;

        /// <summary>
        /// Tilt rises from craton 30 through old orogen 100 to young orogen 700, in the same order
        /// as the base heights above.
        /// </summary>
        public const int CRATON_TILT = 30;
        public const int OLD_OROGEN_TILT = 100;
        public const int YOUNG_OROGEN_TILT = 700;
  
        public const int NOIZ = 40;

        /// <summary>
        /// River length bounds, with MIN 5 below MAX 30.
        /// </summary>
        public const int RIVER_LENGTH_MIN = 5;
        public const int RIVER_LENGTH_MAX = 30;

        public const int BRIDGE = 0;

        public const int VILLAGE = 10;


        public const int CASTLE_MOUNTAIN_DISTANCE_MAX = 30;
        public const int CASTLE_MOUNTAIN_DISTANCE_MIN = 4;
        //内陸部穏やかな厚み
        public const int TOWER_HEIGHT_MAX = 10;
        //海岸部厚み
        public const int TOWER_HEIGHT_MIN = 3;

        public const int CASTLE_HEIGHT_MIN = 2;
        public const int CASTLE_HEIGHT_MAX = 5;
        public const int CASTLE_WIDTH_MIN = 2;
        public const int CASTLE_WIDTH_MAX = 6;

        public const int CHARACTORS = 6;

        public const int EVIL_POWER = 7;

        //気候

        public const float AXIAL_TILT = 0.26f;

        public const float SOLAR_LAY = 110;//太陽定数110

        public const float EARTH_HEAT = 268.15f;//地球の温度

        /// <summary>
        /// Absorption ranks ground 0.5 highest, then sea, with ice 0.2 lowest.
        /// </summary>
        public const float GROUND_HEAT_ABSORB = 0.5f;//熱吸収　陸
        public const float SEA_HEAT_ABSORB    = 0.3181818f;//熱吸収　海
        public const float ICE_HEAT_ABSORB    = 0.2f;//熱吸収　氷

        /// <summary>
        /// MONTHS times DAYS gives a 360-day year.
        /// </summary>
        public const int MONTHS = 12;
        public const int DAYS = 30;

        /// <summary>
        /// Temperatures here are in kelvin; adding ABSOLUTE_ZERO converts to Celsius, e.g. 303.15 +
        /// -273.15 = 30.
        /// </summary>
        public const float ABSOLUTE_ZERO = -273.15f;
        public const float ZERO_C = 273.15f;

        public const float SEA_FREEZING_TEMP = 271.45f;//海の凍結

        public const float EQUATOR_SEA_TEMP = 303.15f;//30度          水  赤道上平均　
        public const float EQUATOR_GROUND_TEMP = 323.15f;//30度          陸  赤道上平均　
        /// <summary>
        /// Pole ground temperature reuses EARTH_HEAT, 268.15 K or -5 °C.
        /// </summary>
        public const float POLER_GROUND_TEMP = EARTH_HEAT;//          陸  極上平均

        /// <summary>
        /// Temperature change per unit of height; it is negative, so 2000 height units lower the
        /// temperature by 13.
        /// </summary>
        public const float HEIGHT_PER_TEMP = -0.0065f;

        /// <summary>
        /// 318.15 K is 45 °C.
        /// </summary>
        public const float MAX_TEMP = 318.15f;//気温上限


        public const float AIR_ABSORB = 0.9845273f;//vapor rate


        public const int  WINDEFFECT         = 5;//風計算に遠くの風が影響を与える強さ
        public const float GENERAL_WIND_POWER = 0.259f;//風の基本強さ


        public const float TERRAIN_DAMPING_FACTOR = 1.0f;//障害物での減衰率
        public const float TERRAIN_WIND_ANGLE     = 1.0f;//地形による吹き曲げ

        public const float CROUD_LINE = 0.6f;//降雨ライン　上がる降雨を受け取って、雲の降雨にするか判定する基準値



        #region


        public const bool FCMODE = false;//Use Finish camera

        public const float LOOP_W = 1.0f;//Use Endless X
        public const float LOOP_H = 1.0f;//Use Endless Y

        public const int WIN_W = 512;
        public const int WIN_H = 512;

        /// <summary>
        /// 64 cells is the window size 512 divided by AREA_DRAW_SIZE 8.
        /// </summary>
        public const int DRAW_W = 64;
        public const int DRAW_H = 64;

        public const int MAP_SIZE_X = 512;
        public const int MAP_SIZE_Y = 512;


        public const bool RIVER_BORDERMODE = true;
        public const bool MOUNTAIN_BORDERMODE = false;
        public const bool ROAD_DRAWMODE = false;

        #endregion
    }

    /// <summary>
    /// Top-level program phases, with Start at 0.
    /// </summary>
    enum GameState
    {
        Start = 0,
        WorldMaking,
        WorldMakeFinish
    }


    /// <summary>
    /// These three letters are the precipitation letters that appear in the Koppen names, as in
    /// Cfa, Cwa and Csa.
    /// </summary>
    enum RainType
    {
        f = 0,
        w,
        s
    }


    /// <summary>
    /// Köppen climate classes: 27 codes after None at 0, grouped A, B, C, D, then E.
    /// </summary>
    enum Koppen
    {
        None = 0,
        Af,
        Am,
        Aw,
        BWh,
        BWk,
        BSh,
        BSk,
        Csa,
        Csb,
        Csc,
        Cwa,
        Cwb,
        Cwc,
        Cfa,
        Cfb,
        Cfc,
        Dsa,
        Dsb,
        Dsc,
        Dwa,
        Dwb,
        Dwc,
        Dfa,
        Dfb,
        Dfc,
        ET,
        EF
    }


    /// <summary>
    /// Six terrain kinds, each with a same-named base height constant in Define, from YoungOrogen
    /// 2000 down to Deep -4000.
    /// </summary>
    enum MacroStatue
    {
        OldOrogen = 0,
        YoungOrogen,
        Craton,
        Deep,
        Floor,
        Shelf,
    }

    /// <summary>
    /// Generation stages numbered from Start at 0 up to Finish, so their numeric order follows the
    /// listed order.
    /// </summary>
    enum WorldMakeState
    {
        Start = 0,
        PlateMaking,
        SeaMaking,
        MacroMaking,
        HeightMaking,
        RainySeasonMaking,
        RainMaking,
        EvilMaking,
        BiomeMaking,
        Finish
    }

}
