/*
 * Owns the shared world state and drives world generation as a state machine, handling one state
 * per Update call, while the draw methods show progress, the map and a cell info panel. The grid,
 * plates and feature lists are static, so the constructor resets them for every class that reads
 * World.areas. Update moves through plates, seas, macro terrain, heights, climate, rainy season,
 * rain, characters and castles, the EvilMaker phase, and rivers and biomes. After that it keeps
 * recomputing the climate of the month given by the frame counter. The draw methods branch on the
 * same state, so they show whichever maker is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DxLibDLL;
namespace LivingWorldDX {
class World {
    internal static Area[,] areas;
    internal static Plate[] plates;
    private List<Vector> EQUATOR;
    internal static List<Vector> LandList;
    internal static List<Vector> IslandList;
    internal static List<Vector> SeaList;
    internal static List<Vector> CoastList;
    internal static List<Vector> RiverList;
    private WorldMakeState worldMakeState;
    private static int nowPlate;
    private static int nowMonth;
    private HeightMaker heightMaker;
    private RPGDrawer RPGDrawer = new RPGDrawer();
    /// <summary>
    /// Vector wraps its input, so this pole sits at (WORLD_SIZE_X - 1, 0).
    /// </summary>
    readonly Vector SOUTHPOLE = new Vector(-1, 0);
    readonly Vector NORTHPOLE = new Vector(31, 31);
    /// <summary>
    /// Per-cell caches of what was last drawn; DrawBG compares against them so that only cells
    /// whose data changed are redrawn.
    /// </summary>
    int[,] preHeights;
    Biome[,] preBiomes;
    Koppen[,] preKoppens;
    bool[,] preArables;
    bool[,] preBuildings;
    internal static Vector top;
    internal static Vector buttom;
    /// <summary>
    /// Frame counter advanced by Draw. Its wrapped value serves as the current month once
    /// generation reaches BiomeMaking.
    /// </summary>
    int flame;
    private int evilTimer;
    internal static List<Castle> CastleList;
    internal static List<Chara> CharaList;
    public World() {
        areas = new Area[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        plates = new Plate[Define.ALL_PLATES];
        EQUATOR = new List<Vector>();
        LandList = new List<Vector>();
        IslandList = new List<Vector>();
        SeaList = new List<Vector>();
        CoastList = new List<Vector>();
        RiverList = new List<Vector>();
        worldMakeState = WorldMakeState.Start;
        nowPlate = 0;
        nowMonth = 0;
        preHeights = new int[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        preBiomes = new Biome[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        preKoppens = new Koppen[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        preArables = new bool[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        preBuildings = new bool[Define.WORLD_SIZE_X, Define.WORLD_SIZE_Y];
        top = new Vector();
        buttom = new Vector();
        flame = 0;
        evilTimer = 0;
        CastleList = new List<Castle>();
        CharaList = new List<Chara>();
        for (var i = 0; i < Define.WORLD_SIZE_Y; i++) {
            for (var j = 0; j < Define.WORLD_SIZE_X; j++) {
                areas[j, i] = new Area();
                var northDis = Vector.Distance(new Vector(j, i), NORTHPOLE);
                var southDis = Vector.Distance(new Vector(j, i), SOUTHPOLE);
                // Using int.MinValue as the cached height makes the first DrawBG pass see a change
                // and draw the cell.
                preHeights[j, i] = int.MinValue;
                // Latitude is the Chebyshev distance to SOUTHPOLE divided by 31, minus 1, so a
                // distance of 31 gives 0 and 62 gives 1. Cells equally far from both poles are set
                // to 0 and collected in EQUATOR.
                areas[j, i].latitude = (southDis) / (31f) - 1f;
                if (northDis == southDis) {
                    areas[j, i].latitude = 0;
                    EQUATOR.Add(new Vector(j, i));
                }
            }
        }
    }
    public bool Update() {
        switch (worldMakeState) {
            case WorldMakeState.Start:
                worldMakeState = WorldMakeState.PlateMaking;
                PlateMaker.Run();
                break;

            case WorldMakeState.PlateMaking:
                if (PlateMaker.Update()) {
                    worldMakeState = WorldMakeState.SeaMaking;
                    SeaMaker.Run(0);
                }
                break;

            case WorldMakeState.SeaMaking:
                // Each finished plate starts the next plate's sea. nowPlate keeps the count, and
                // DrawWindow reads it for the plate name.
                if (SeaMaker.Update(nowPlate)) {
                    nowPlate++;


                    if (nowPlate >= Define.ALL_PLATES) {
                        worldMakeState = WorldMakeState.MacroMaking;
                        MacroStatueMaker.Run();
                    } else
                        SeaMaker.Run(nowPlate);
                }
                break;

            case WorldMakeState.MacroMaking:
                if (MacroStatueMaker.Update()) {
                    worldMakeState = WorldMakeState.HeightMaking;
                    heightMaker = new HeightMaker();
                    heightMaker.Run();
                }
                break;

            case WorldMakeState.HeightMaking:
                // Climate inputs run in dependency order: surface temperature reads culmination
                // altitude, air temperature reads surface temperature, and wind reads air
                // temperature. Wind is then run for every month.
                if (heightMaker.Update()) {

                    worldMakeState = WorldMakeState.RainySeasonMaking;
                    SunshineMaker.Run();
                    SurfaceTempMaker.Run();
                    TempMaker.Run();
                    for (int i = 0; i < Define.MONTHS; i++) {
                        WindMaker.Run(Month.Loop(i));
                    }
                    RainySeasonMaker.Run(0);
                }
                break;
            case WorldMakeState.RainySeasonMaking:
                if (RainySeasonMaker.Update(nowMonth)) {
                    nowMonth++;
                    if (nowMonth >= Define.MONTHS) {
                        worldMakeState = WorldMakeState.RainMaking;
                        RainMaker.Run(0);
                        // nowMonth is reset so the rain phase starts again from month 0.
                        nowMonth = 0;
                    } else {
                        RainySeasonMaker.Run(nowMonth);
                    }
                }
                break;
            case WorldMakeState.RainMaking:
                if (RainMaker.Update(nowMonth)) {
                    nowMonth++;
                    if (nowMonth >= Define.MONTHS) {
                        CharaMaker.Run();
                        Builder.CastlesAsAreas();
                        worldMakeState = WorldMakeState.EvilMaking;
                    } else {
                        RainMaker.Run(nowMonth);
                    }
                }
                break;
            case WorldMakeState.EvilMaking:
                EvilMaker.Update();
                evilTimer++;
                // EvilMaker.Update runs once per Update call until evilTimer reaches EVIL_POWER;
                // after that, rivers and biomes are made.
                if (evilTimer >= Define.EVIL_POWER) {
                    RiverMaker.Run();
                    worldMakeState = WorldMakeState.BiomeMaking;
                    BiomeMaker.Run();
                }
                break;
            case WorldMakeState.BiomeMaking:
                // From here on, every Update recomputes the climate of one month,
                // Month.Loop(flame), and rebuilds biomes and Köppen zones from it. This branch
                // never changes the state.
                SurfaceTempMaker.Run(flame);
                TempMaker.Run(flame);
                WindMaker.Run(Month.Loop(flame));
                BiomeMaker.Run();
                KoppenMaker.Run();
                break;
        }

        return worldMakeState == WorldMakeState.Finish;
    }

    public void Draw() {
        flame++;
    }

    public void DrawChara(int fromX, int fromY, int toX, int toY) {
        this.RPGDrawer.DrawPlayer();
        var charaNum = CharaList.Count;
        // The loop spans one cell beyond the view on each side, so the screen offsets x and y
        // start at -1. Because v is wrapped, characters across the world edge are matched too.
        for (int j = fromY - 1; j < toY + 1; j++) {
            for (int i = fromX - 1; i < toX + 1; i++) {
                var x = i - fromX;
                var y = j - fromY;
                var v = new Vector(i, j);
                for (int k = 0; k < charaNum; k++) {
                    // == compares coordinates through Vector.Equals, so a character matches by
                    // cell, not by instance.
                    if (CharaList[k].Position == v) {
                        this.RPGDrawer.DrawChara(x, y);

                    }
                }
            }
        }
    }
    public void DrawWindow(Vector Cursor) {
        switch (worldMakeState) {
            case WorldMakeState.Start:
                break;
            case WorldMakeState.PlateMaking:
                WorldDrawer.ProgDraw("プレートをつくっています");
                break;
            case WorldMakeState.SeaMaking:
                WorldDrawer.ProgDraw(plates[nowPlate].name + "をつくっています");
                break;
            case WorldMakeState.MacroMaking:
                WorldDrawer.ProgDraw("おおまかなちけいをつくっています");
                break;
            case WorldMakeState.HeightMaking:
                WorldDrawer.ProgDraw("ちけいをつくっています");
                break;
            case WorldMakeState.RainySeasonMaking:
                WorldDrawer.ProgDraw(Month.Loop(nowMonth).ToString() + "がつのてんきをつくっています");
                break;
            case WorldMakeState.RainMaking:
                WorldDrawer.ProgDraw(Month.Loop(nowMonth).ToString() + "がつのあめをふらせています");
                break;
            // Every state from EvilMaking on shows the info panel for the cursor cell. It lists
            // the region and castle or terrain name, climate zone, height (or depth as a positive
            // number when height is negative), coordinates, yearly mean temperature in Celsius
            // truncated to an integer, and yearly rainfall sum.
            default:
                var strings = new String[6];
                strings[0] = plates[areas[Cursor.X, Cursor.Y].plateNumber.Value].name;

                strings[0] += "ちほう";
                // A castle name takes precedence over the terrain type; a CastleNum of -1 means no
                // castle.
                if (areas[Cursor.X, Cursor.Y].CastleNum != -1)
                    strings[0] += CastleList[areas[Cursor.X, Cursor.Y].CastleNum].name;
                else if (areas[Cursor.X, Cursor.Y].macroStatue != null) {
                    switch (areas[Cursor.X, Cursor.Y].macroStatue) {
                        case MacroStatue.OldOrogen:
                            strings[0] += "：こうげん";
                            break;
                        case MacroStatue.YoungOrogen:
                            strings[0] += "：さんみゃく";
                            break;
                        case MacroStatue.Craton:
                            strings[0] += "：へいげん";
                            break;
                        case MacroStatue.Deep:
                            strings[0] += "：しんかい";
                            break;
                        case MacroStatue.Floor:
                            strings[0] += "：たいよう";
                            break;
                        case MacroStatue.Shelf:
                            strings[0] += "：たいりくだな";
                            break;
                    }
                }
                strings[1] = ("きこう　　　　　：" + KoppenMaker.GetStrings(areas[Cursor.X, Cursor.Y].koppen));
                if (areas[Cursor.X, Cursor.Y].height >= 0)
                    strings[2] = ("ひょうこう　　　：" + areas[Cursor.X, Cursor.Y].height.ToString() + "m");
                else
                    strings[2] = ("かいしん　　　　：" + (-areas[Cursor.X, Cursor.Y].height).ToString() + "m");

                strings[3] = ("ざひょう　　　　：" + Cursor.X.ToString() + "," + Cursor.Y.ToString());
                strings[4] = ("へいきんきおん　：" + ((int)(areas[Cursor.X, Cursor.Y].temperature.Average() - Define.ZERO_C)).ToString() + "℃");
                strings[5] = ("ねんかんこうすい：" + ((int)areas[Cursor.X, Cursor.Y].rainfall.Sum()).ToString() + "ｍｍ");

                WorldDrawer.DrawWindow(1, 1, strings);
                break;
        }
    }
    public void DrawBG(int fromX, int fromY, int toX, int toY) {
        for (int j = fromY - 1; j < toY + 1; j++) {
            for (int i = fromX - 1; i < toX + 1; i++) {
                var v = new Vector(i, j);
                // Before BiomeMaking the height view is drawn, which is skipped while heightMaker
                // is still null; afterwards the biome view is drawn. Cells with height 0 are
                // redrawn on every call even when unchanged.
                if (worldMakeState < WorldMakeState.BiomeMaking) {
                    if (heightMaker != null && (preHeights[v.X, v.Y] != areas[v.X, v.Y].height
                        || areas[v.X, v.Y].height == 0)) {
                        // Each cell is drawn four times: at its own position and at positions
                        // shifted by one world width, one world height, and both.
                        heightMaker.Draw(v.X, v.Y, v.X, v.Y, true);
                        heightMaker.Draw(v.X, v.Y, v.X + Define.WORLD_SIZE_X, v.Y, true);
                        heightMaker.Draw(v.X, v.Y, v.X, v.Y + Define.WORLD_SIZE_Y, true);
                        heightMaker.Draw(v.X, v.Y, v.X + Define.WORLD_SIZE_X, v.Y + Define.WORLD_SIZE_Y, true);
                        preHeights[v.X, v.Y] = areas[v.X, v.Y].height;
                    }
                } else {
                    // Redraws when the Köppen zone, the biome or the presence of a castle has
                    // changed, passing Month.Loop(flame) as the month.
                    if (preKoppens[v.X, v.Y] != areas[v.X, v.Y].koppen || preBiomes[v.X, v.Y] != areas[v.X, v.Y].biome || preBuildings[v.X, v.Y] != (areas[v.X, v.Y].inCastle.Count != 0)) {
                        RPGDrawer.Draw(v.X, v.Y, v.X, v.Y, Month.Loop(flame));
                        RPGDrawer.Draw(v.X, v.Y, v.X + Define.WORLD_SIZE_X, v.Y, Month.Loop(flame));
                        RPGDrawer.Draw(v.X, v.Y, v.X, v.Y + Define.WORLD_SIZE_Y, Month.Loop(flame));
                        RPGDrawer.Draw(v.X, v.Y, v.X + Define.WORLD_SIZE_X, v.Y + Define.WORLD_SIZE_Y, Month.Loop(flame));
                        preBiomes[v.X, v.Y] = areas[v.X, v.Y].biome;
                        preKoppens[v.X, v.Y] = areas[v.X, v.Y].koppen;
                        preBuildings[v.X, v.Y] = (areas[v.X, v.Y].inCastle.Count != 0);
                    }
                }

            }
        }
    }
    public void DrawOverLap(int fromX, int fromY, int toX, int toY) {
        // Clears the DxLib draw screen on each call, then lets the active maker draw an overlay
        // for each visible cell, using world coordinates (i, j) and view offsets (x, y). States
        // not listed draw nothing.
        DX.ClearDrawScreen();


        for (int j = fromY; j < toY; j++) {
            for (int i = fromX; i < toX; i++) {
                var x = i - fromX;
                var y = j - fromY;
                switch (worldMakeState) {
                    case WorldMakeState.Start:
                        break;
                    case WorldMakeState.PlateMaking:
                        PlateMaker.Draw(i, j, x, y);
                        break;
                    case WorldMakeState.SeaMaking:
                        SeaMaker.Draw(i, j, x, y);
                        break;
                    case WorldMakeState.MacroMaking:
                        MacroStatueMaker.Draw(i, j, x, y);
                        break;
                    case WorldMakeState.RainySeasonMaking:
                        RainySeasonMaker.Draw(i, j, x, y, nowMonth);
                        break;
                    case WorldMakeState.RainMaking:
                        RainMaker.Draw(i, j, x, y, nowMonth);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
}
