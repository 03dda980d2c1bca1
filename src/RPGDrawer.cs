/*
 * Loads the tile images once, then draws one map cell per Draw call from World.areas. A cell that
 * belongs to a castle gets a castle piece. Any other cell gets a ground tile chosen by its biome,
 * its areacolor and, on land, its Köppen climate, with a village drawn over it if it has one.
 * Sixteen-piece sheets are indexed by the result of NearCheck4, which is given one of the
 * predicates ending in Del that read an area and a neighbour. Single images are drawn as they are.
 */
using System;
using System.Linq;
using DxLibDLL;
using static LivingWorldDX.Macro;

namespace LivingWorldDX
{
    class RPGDrawer
    {
        /// <summary>
        /// Handles of single images, each set once by LoadGraph in the constructor and afterwards
        /// only read when drawing.
        /// </summary>
        int ESeHandle, ERiHandle, EBrHandle, EHMHandle, EMtHandle, EDeHandle, IceHandle, SeaHandle, DepHandle;
        int DHMHandle, DMtHandle, HMtHandle, MtnHandle, SHMHandle, SMtHandle, SCaHandle, DesHandle;
        int ForHandle, ConHandle, SnwHandle, GrsHandle, TrpHandle, SlfHandle, BrgHandle, CasHandle, ECaHandle, ACaHandle;
        int VilHandle, DViHandle, SViHandle, EViHandle, RivHandle, BrvHandle;
        /// <summary>
        /// One 16-piece castle sheet per region colour. Index 0 to 4 must follow the AreaColor
        /// values, which BuildingDrawer uses as the index.
        /// </summary>
        int[][] CasDivHandle = new int[5][];
        /// <summary>
        /// Each array holds the 16 handles LoadDivGraph cuts from one 4 by 4 sheet of 8 by 8 pixel
        /// tiles; the drawers pick an entry with NearCheck4.
        /// </summary>
        int[] RoaDivHandle = new int[16];
        int[] DRoDivHandle = new int[16];
        int[] SRoDivHandle = new int[16];
        int[] ERoDivHandle = new int[16];
        int[] SeaDivHandle = new int[16];
        int[] SlfDivHandle = new int[16];
        int[] DepDivHandle = new int[16];
        int[] RivDivHandle = new int[16];
        int[] ERiDivHandle = new int[16];
        int[] MtnDivHandle = new int[16];
        int[] SMtDivHandle = new int[16];
        int[] DMtDivHandle = new int[16];
        int[] EMtDivHandle = new int[16];
        /// <summary>
        /// Tower sheets hold only three pieces, cut from a single column of three 8 by 8 tiles.
        /// </summary>
        int[] TwrDivHandle = new int[3];
        int[] STwDivHandle = new int[3];
        int[] ATwDivHandle = new int[3];
        int[] ETwDivHandle = new int[3];

        public RPGDrawer()
        {
            for (int i = 0; i < 5; i++)
            {
                // LoadDivGraph writes into an array the caller supplies, so each castle row is
                // allocated before its sheet is loaded; the file chosen for each i fixes which
                // sheet that index holds.
                CasDivHandle[i] = new int[16];
                if (i == 0) DX.LoadDivGraph(@"img\拡張赤城.bmp", 16, 4, 4, 8, 8, CasDivHandle[i]);
                else if (i == 1) DX.LoadDivGraph(@"img\拡張黄城.bmp", 16, 4, 4, 8, 8, CasDivHandle[i]);
                else if (i == 2) DX.LoadDivGraph(@"img\拡張緑城.bmp", 16, 4, 4, 8, 8, CasDivHandle[i]);
                else if (i == 3) DX.LoadDivGraph(@"img\拡張青城.bmp", 16, 4, 4, 8, 8, CasDivHandle[i]);
                else DX.LoadDivGraph(@"img\拡張白城.bmp", 16, 4, 4, 8, 8, CasDivHandle[i]);
            }
            // Arguments are file, piece count, pieces across, pieces down, then piece width and
            // height in pixels; handles land in the array row by row, left to right.
            DX.LoadDivGraph(@"img\側道.bmp", 16, 4, 4, 8, 8, RoaDivHandle);
            DX.LoadDivGraph(@"img\砂側道.bmp", 16, 4, 4, 8, 8, DRoDivHandle);
            DX.LoadDivGraph(@"img\雪側道.bmp", 16, 4, 4, 8, 8, SRoDivHandle);
            DX.LoadDivGraph(@"img\魔側道.bmp", 16, 4, 4, 8, 8, ERoDivHandle);
            DX.LoadDivGraph(@"img\海岸海.bmp", 16, 4, 4, 8, 8, SeaDivHandle);
            DX.LoadDivGraph(@"img\海岸深海.bmp", 16, 4, 4, 8, 8, DepDivHandle);
            DX.LoadDivGraph(@"img\海岸浅海.bmp", 16, 4, 4, 8, 8, SlfDivHandle);
            DX.LoadDivGraph(@"img\海岸川.bmp", 16, 4, 4, 8, 8, RivDivHandle);
            DX.LoadDivGraph(@"img\海岸魔川.bmp", 16, 4, 4, 8, 8, ERiDivHandle);
            // These four sheets share the 16-piece layout but are not read by BiomeDrawer, whose
            // mountain cases use single images.
            DX.LoadDivGraph(@"img\崖山.bmp", 16, 4, 4, 8, 8, MtnDivHandle);
            DX.LoadDivGraph(@"img\崖砂山.bmp", 16, 4, 4, 8, 8, DMtDivHandle);
            DX.LoadDivGraph(@"img\崖雪山.bmp", 16, 4, 4, 8, 8, SMtDivHandle);
            DX.LoadDivGraph(@"img\崖魔山.bmp", 16, 4, 4, 8, 8, EMtDivHandle);
            DX.LoadDivGraph(@"img\塔.bmp", 3, 1, 3, 8, 8, TwrDivHandle);
            DX.LoadDivGraph(@"img\海塔.bmp", 3, 1, 3, 8, 8, ATwDivHandle);
            DX.LoadDivGraph(@"img\雪塔.bmp", 3, 1, 3, 8, 8, STwDivHandle);
            DX.LoadDivGraph(@"img\魔塔.bmp", 3, 1, 3, 8, 8, ETwDivHandle);



            EMtHandle = DX.LoadGraph(@"img\魔山.bmp");
            EHMHandle = DX.LoadGraph(@"img\魔高山.bmp");
            ERiHandle = DX.LoadGraph(@"img\魔川.bmp");
            EBrHandle = DX.LoadGraph(@"img\魔橋.bmp");
            ESeHandle = DX.LoadGraph(@"img\魔海.bmp");
            EDeHandle = DX.LoadGraph(@"img\魔原.bmp");
            EViHandle = DX.LoadGraph(@"img\魔村.bmp");
            ECaHandle = DX.LoadGraph(@"img\魔城.bmp");
            SeaHandle = DX.LoadGraph(@"img\海.bmp");
            DepHandle = DX.LoadGraph(@"img\深海.bmp");
            SlfHandle = DX.LoadGraph(@"img\浅海.bmp");
            IceHandle = DX.LoadGraph(@"img\海氷.bmp");
            ACaHandle = DX.LoadGraph(@"img\海城.bmp");
            SHMHandle = DX.LoadGraph(@"img\雪高山.bmp");
            SMtHandle = DX.LoadGraph(@"img\雪山.bmp");
            SViHandle = DX.LoadGraph(@"img\雪村.bmp");
            SCaHandle = DX.LoadGraph(@"img\雪城.bmp");
            HMtHandle = DX.LoadGraph(@"img\高山.bmp");
            MtnHandle = DX.LoadGraph(@"img\山.bmp");
            DHMHandle = DX.LoadGraph(@"img\砂高山.bmp");
            DMtHandle = DX.LoadGraph(@"img\砂山.bmp");
            DesHandle = DX.LoadGraph(@"img\砂漠.bmp");
            DViHandle = DX.LoadGraph(@"img\砂村.bmp");
            ForHandle = DX.LoadGraph(@"img\森林.bmp");
            ConHandle = DX.LoadGraph(@"img\針葉樹林.bmp");
            SnwHandle = DX.LoadGraph(@"img\雪原.bmp");
            GrsHandle = DX.LoadGraph(@"img\草原.bmp");
            TrpHandle = DX.LoadGraph(@"img\熱帯雨林.bmp");
            RivHandle = DX.LoadGraph(@"img\川.bmp");
            BrgHandle = DX.LoadGraph(@"img\橋.bmp");
            CasHandle = DX.LoadGraph(@"img\城.bmp");
            VilHandle = DX.LoadGraph(@"img\村.bmp");
            // The character image used by DrawPlayer and DrawChara, loaded from a subfolder of
            // img.
            BrvHandle = DX.LoadGraph(@"img\キャラ\ゆうしゃ.bmp");
        }




        public void DrawPlayer()
        {
            // Always the same spot, 32 and 32, whatever the map or cursor position.
            WorldDrawer.DrawChara(32, 32, BrvHandle);
        }

        public void DrawChara(int x, int y)
        {
            // Position is passed straight through; the map is not consulted.
            WorldDrawer.DrawChara(x, y, BrvHandle);
        }

        /// <summary>
        /// A castle is drawn alone; otherwise the biome is drawn first and a road or village over
        /// it, so the village stays visible.
        /// </summary>
        public void Draw(int x, int y, int drawX, int drawY, int month)
        {
            // x and y only pick the cell in World.areas; drawX and drawY only tell WorldDrawer
            // where to draw it.
            Vector vector = new Vector(x, y);

            // The nested ifs have no braces: BiomeDrawer runs only when no castle was drawn, and
            // RoadDrawer only when BiomeDrawer returns true.
            if (!BuildingDrawer(vector, drawX, drawY))
                if (BiomeDrawer(vector, drawX, drawY, month))
                    RoadDrawer(vector, drawX, drawY);

        }

        bool RiverDel(Area a, Area other)
        {
            // && binds before ||. The result is true when the neighbour is neither river nor sea,
            // or when it is a river at least one whole thousand lower. For a at 2500 and a river
            // at 1200, 2 - 1 = 1 gives true. For a at 1999 and a river at 1000, 1 - 1 = 0 gives
            // false. A sea neighbour always gives false.
            return !(other.isRiver || other.isSea) || a.height / 1000 - other.height / 1000 >= 1 && !other.isSea;
        }

        bool MountainDel(Area a, Area other)
        {
            // A neighbour below zero counts as 0 rather than its own negative thousands. For a at
            // 500 beside -1500 this gives 0 and false, where the plain subtraction would give 0 -
            // (-1) = 1 and true. Otherwise it compares whole thousands: a at 1500 beside 800 gives
            // 1 - 0 = 1 and true.
            if (other.height < 0)
                return a.height / 1000 >= 1;
            else return a.height / 1000 - other.height / 1000 >= 1;
        }

        bool SeaDel(Area a)
        {
            // Takes one area only and is true for every colour except Blue.
            return !(a.areacolor == AreaColor.Blue);
        }
        bool RoadDel(Area a)
        {
            return !a.isRoad;
        }
        bool EvilDel(Area a)
        {
            // True only for a Blue area whose isEvil is false.
            return a.areacolor == AreaColor.Blue && !a.isEvil;
        }

        bool CastleDel(Area a, Area other)
        {
            // False when the neighbour lists a's castle number in inCastle, so cells of one castle
            // are told apart from everything else.
            return !other.inCastle.Contains(a.CastleNum);
        }

        bool DesertDel(Area a)
        {
            // True only for Green areas.
            return a.areacolor == AreaColor.Green;
        }

        bool BiomeDrawer(Vector vector, int drawX, int drawY, int month)
        {
            // Chooses one background image by biome, then areacolor, then, for plain land, koppen.
            // Red picks an image whose name starts with E in every branch. White picks the ice,
            // snow or snow-mountain images.
            switch (World.areas[vector.X, vector.Y].biome)
            {
                // River is the only case that returns straight away; every case ends by returning
                // true, so Draw always goes on to the road or village.
                case Biome.river:
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            // The Red and default river pieces both come from NearCheck4 with
                            // RiverDel, which reads the neighbour's river, sea and height.
                            WorldDrawer.DrawBG(drawX, drawY, ERiDivHandle[NearCheck4(vector.X, vector.Y, RiverDel)]);
                            break;
                        case AreaColor.White:
                            // White rivers and White seas of all three depths draw the single
                            // IceHandle image, with no neighbour lookup.
                            WorldDrawer.DrawBG(drawX, drawY, IceHandle);
                            break;
                        default:
                            WorldDrawer.DrawBG(drawX, drawY, RivDivHandle[NearCheck4(vector.X, vector.Y, RiverDel)]);
                            break;
                    }
                    return true;
                case Biome.sea:
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            WorldDrawer.DrawBG(drawX, drawY, ESeHandle);
                            break;
                        case AreaColor.White:
                            WorldDrawer.DrawBG(drawX, drawY, IceHandle);
                            break;
                        default:
                            // The three sea depths differ only in their sheet. They share SeaDel,
                            // which looks at nothing but whether an area is Blue.
                            WorldDrawer.DrawBG(drawX, drawY, SeaDivHandle[NearCheck4(vector.X, vector.Y, SeaDel)]);
                            break;
                    }
                    break;
                case Biome.deep_sea:
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            WorldDrawer.DrawBG(drawX, drawY, ESeHandle);
                            break;
                        case AreaColor.White:
                            WorldDrawer.DrawBG(drawX, drawY, IceHandle);
                            break;
                        default:
                            WorldDrawer.DrawBG(drawX, drawY, DepDivHandle[NearCheck4(vector.X, vector.Y, SeaDel)]);
                            break;
                    }
                    break;
                case Biome.shallow_sea:
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            WorldDrawer.DrawBG(drawX, drawY, ESeHandle);
                            break;
                        case AreaColor.White:
                            WorldDrawer.DrawBG(drawX, drawY, IceHandle);
                            break;
                        default:
                            WorldDrawer.DrawBG(drawX, drawY, SlfDivHandle[NearCheck4(vector.X, vector.Y, SeaDel)]);
                            break;
                    }
                    break;
                case Biome.alpine:
                    // Mountains use single images, with separate ones for Red, Yellow and White;
                    // every other colour takes the plain image.
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            WorldDrawer.DrawBG(drawX, drawY, EMtHandle);
                            break;
                        case AreaColor.Yellow:
                            WorldDrawer.DrawBG(drawX, drawY, DMtHandle);
                            break;
                        case AreaColor.White:
                            WorldDrawer.DrawBG(drawX, drawY, SMtHandle);
                            break;
                        default:
                            WorldDrawer.DrawBG(drawX, drawY, MtnHandle);
                            break;
                    }
                    break;
                // Same colour split as alpine, using the images with the H in their names.
                case Biome.super_alpine:
                    switch (World.areas[vector.X, vector.Y].areacolor)
                    {
                        case AreaColor.Red:
                            WorldDrawer.DrawBG(drawX, drawY, EHMHandle);
                            break;
                        case AreaColor.Yellow:
                            WorldDrawer.DrawBG(drawX, drawY, DHMHandle);
                            break;
                        case AreaColor.White:
                            WorldDrawer.DrawBG(drawX, drawY, SHMHandle);
                            break;
                        default:
                            WorldDrawer.DrawBG(drawX, drawY, HMtHandle);
                            break;
                    }
                    break;
                default:
                    if (World.areas[vector.X, vector.Y].areacolor == AreaColor.Red)
                    {
                        // Red land draws EDeHandle whatever its climate.
                        WorldDrawer.DrawBG(drawX, drawY, EDeHandle);
                    }
                    else if (World.areas[vector.X, vector.Y].areacolor == AreaColor.Yellow)
                    {
                        // Yellow cells with BSh or BSk, the Köppen steppe codes, draw the first
                        // piece of the road sheet; all other Yellow climates draw DesHandle.
                        if (World.areas[vector.X, vector.Y].koppen == Koppen.BSh || World.areas[vector.X, vector.Y].koppen == Koppen.BSk)
                            WorldDrawer.DrawBG(drawX, drawY, RoaDivHandle[0]);
                        else
                            WorldDrawer.DrawBG(drawX, drawY, DesHandle);
                    }
                    else if (World.areas[vector.X, vector.Y].areacolor == AreaColor.White)
                    {
                        WorldDrawer.DrawBG(drawX, drawY, SnwHandle);
                    }
                    else
                        switch (World.areas[vector.X, vector.Y].koppen)
                        {
                            case Koppen.Dsa:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dsb:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dsc:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dfa:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dfb:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dfc:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dwa:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dwb:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Dwc:
                                WorldDrawer.DrawBG(drawX, drawY, ConHandle);
                                break;
                            case Koppen.Af:
                                WorldDrawer.DrawBG(drawX, drawY, TrpHandle);
                                break;
                            case Koppen.Am:
                                WorldDrawer.DrawBG(drawX, drawY, TrpHandle);
                                break;
                            case Koppen.Aw:
                                WorldDrawer.DrawBG(drawX, drawY, GrsHandle);
                                break;
                            default:
                                WorldDrawer.DrawBG(drawX, drawY, ForHandle);
                                break;
                        }
                    break;
            }

            return true;
        }

        bool BuildingDrawer(Vector vector, int drawX, int drawY)
        {
            // CastleNum -1 marks a cell outside any castle, and only then is the ground drawn.
            if (World.areas[vector.X, vector.Y].CastleNum != -1)
            {
                // The castle's areaColor, cast to int, picks the sheet, and NearCheck4 with
                // CastleDel picks one of its 16 pieces. CastleNum must be a valid index into
                // World.CastleList.
                WorldDrawer.DrawBG(drawX, drawY, CasDivHandle[(int)World.CastleList[World.areas[vector.X, vector.Y].CastleNum].areaColor][NearCheck4(vector.X, vector.Y, CastleDel)]);
                // Returning true makes Draw skip the ground, so a castle cell shows only its
                // castle piece.
                return true;
            }
            else
                return false;
        }

        bool RoadDrawer(Vector vector, int drawX, int drawY)
        {
            if (World.areas[vector.X, vector.Y].isVillage)
            {
                // The village is drawn one tile wide and two tiles high, over the ground that
                // Draw has already drawn.
                WorldDrawer.DrawBigBG(drawX, drawY, VilHandle, 1, 2);
            }

            // Draw ignores this result; it is false whether or not a village was drawn.
            return false;
        }
    }
}
