/*
 * Turns terrain classes into heights, then sorts cells into sea, island and land. The constructor
 * marks cells in three static maps: 0 where a fill starts and -1 where it still has to reach. Run
 * sets a base height for each class, adds plate-boundary bonuses and smooths once. Each Update
 * call grows every map by one ring with its own step. Once no -1 is left, Update adds the maps and
 * noise to the heights, computes slopes, sorts cells and records the highest and lowest cells.
 * Draw turns a height into a blend of two class colours.
 */
using System;
using System.Linq;
using DxLibDLL;
namespace LivingWorldDX
{
    class HeightMaker
    {
        /// <summary>
        /// These maps are static and sized from World.areas when the class is first used, so the
        /// grid must exist by then. Every instance's constructor overwrites all three maps.
        /// </summary>
        static int[,] OldOrogenMap = new int[World.areas.GetLength(0), World.areas.GetLength(1)];
        static int[,] YoungOrogenMap = new int[World.areas.GetLength(0), World.areas.GetLength(1)];
        static int[,] CratonMap = new int[World.areas.GetLength(0), World.areas.GetLength(1)];
        /// <summary>
        /// OldOrogenMap marks both orogen classes as -1, YoungOrogenMap only young orogen cells,
        /// and CratonMap the orogen and craton cells. Every other cell is a 0 source in each map.
        /// </summary>
        internal HeightMaker()
        {
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                {
                    if (World.areas[i, j].macroStatue == MacroStatue.OldOrogen)
                    {
                        OldOrogenMap[i, j] = -1;
                        YoungOrogenMap[i, j] = 0;
                        CratonMap[i, j] = -1;
                    }
                    else if (World.areas[i, j].macroStatue == MacroStatue.YoungOrogen)
                    {
                        OldOrogenMap[i, j] = -1;
                        YoungOrogenMap[i, j] = -1;
                        CratonMap[i, j] = -1;
                    }
                    else if (World.areas[i, j].macroStatue == MacroStatue.Craton)
                    {
                        OldOrogenMap[i, j] = 0;
                        YoungOrogenMap[i, j] = 0;
                        CratonMap[i, j] = -1;
                    }
                    else
                    {
                        OldOrogenMap[i, j] = 0;
                        YoungOrogenMap[i, j] = 0;
                        CratonMap[i, j] = 0;
                    }
                }
            }
        }
        internal void Run()
        {
            // Each cell gets its base height and then its boundary bonuses in the same visit, so
            // the bonuses add to the class height rather than being overwritten. Cells with no
            // matching class keep their existing height.
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                {
                    switch (World.areas[j, i].macroStatue)
                    {
                        case MacroStatue.Craton:
                            World.areas[j, i].height = Define.CRATON_HEIGHT;
                            break;
                        case MacroStatue.OldOrogen:
                            World.areas[j, i].height = Define.OLD_OROGEN_HEIGHT;
                            break;
                        case MacroStatue.YoungOrogen:
                            World.areas[j, i].height = Define.YOUNG_OROGEN_HEIGHT;
                            break;
                        case MacroStatue.Deep:
                            World.areas[j, i].height = Define.DEEP_HEIGHT;
                            break;
                        case MacroStatue.Shelf:
                            World.areas[j, i].height = Define.SHELF_HEIGHT;
                            break;
                        case MacroStatue.Floor:
                            World.areas[j, i].height = Define.FLOOR_HEIGHT;
                            break;
                    }
                    // A bonus is added once for each side that faces another plate, so a corner
                    // cell with two foreign neighbours gets it twice.
                    Orogeny(j, i, Angle.Up);
                    Orogeny(j, i, Angle.Right);
                    Orogeny(j, i, Angle.Down);
                    Orogeny(j, i, Angle.Left);
                }
            }
            #region 
            // The averages are staged in newAge from unchanged heights and copied back afterwards,
            // so the result does not depend on the scan order.
            int[,] newAge = new int[World.areas.GetLength(0), World.areas.GetLength(1)];
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                    newAge[j, i] = Average(j, i);
            }
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                    World.areas[j, i].height = newAge[j, i];
            }
            #endregion
        }
        internal bool Update()
        {
            // Each call advances the three fills by one ring. Update returns false while any of
            // the maps still holds a -1.
            NewAgeHeight(ref YoungOrogenMap, Define.YOUNG_OROGEN_TILT);
            NewAgeHeight(ref OldOrogenMap, Define.OLD_OROGEN_TILT);
            NewAgeHeight(ref CratonMap, Define.CRATON_TILT);

            bool flag = true;
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                {
                    if (YoungOrogenMap[i, j] == -1 || OldOrogenMap[i, j] == -1 || CratonMap[i, j] == -1)
                        flag = false;
                }
            }
            if (flag)
            {
                #region
                // Adds the three fill values plus a random 0 to NOIZ-1 to every height.
                Random r = new Random();
                for (int i = 0; i < World.areas.GetLength(0); i++)
                {
                    for (int j = 0; j < World.areas.GetLength(1); j++)
                    {
                        World.areas[i, j].height += YoungOrogenMap[i, j] + OldOrogenMap[i, j] + CratonMap[i, j];
                        World.areas[i, j].height += r.Next(Define.NOIZ);
                    }
                }
                #endregion
                #region ToVector2
                int maximum = 0, minimum = 0;
                Vector maximumPos = new Vector(), minimumPos = new Vector();
                // This pass runs only after every height is final, because Tilt reads the
                // neighbours' heights.
                for (int i = 0; i < World.areas.GetLength(0); i++)
                {
                    for (int j = 0; j < World.areas.GetLength(1); j++)
                    {
                        Tilt(i, j);
                        if (World.areas[i, j].height < 0)
                        {
                            World.areas[i, j].isSea = true;
                            World.SeaList.Add(new Vector(i, j));
                        }
                        else
                        {
                            // isSea still holds the earlier sea/land decision at this point. A
                            // cell that was sea but now has a height of 0 or more becomes an
                            // island, and isSea is cleared only afterwards.
                            if (World.areas[i, j].isSea)
                            {
                                World.areas[i, j].isIsland = true;
                                World.IslandList.Add(new Vector(i, j));
                            }
                            else
                                World.LandList.Add(new Vector(i, j));
                            World.areas[i, j].isSea = false;
                        }
                        #region top / butom
                        // maximum and minimum start at 0, so the top stays at the default Vector
                        // when no height is above 0, and the bottom does too when none is below 0.
                        // The strict comparisons keep the first cell found on ties.
                        if (World.areas[i, j].height > maximum)
                        {
                            maximum = World.areas[i, j].height;
                            maximumPos = new Vector(i, j);
                        }
                        if (World.areas[i, j].height < minimum)
                        {
                            minimum = World.areas[i, j].height;
                            minimumPos = new Vector(i, j);
                        }
                        #endregion
                    }
                }
                World.top = maximumPos;
                World.buttom = minimumPos;
                #endregion

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Draws an opaque base colour and overlays a second colour at a height-derived alpha. At
        /// 1000 or more it blends old orogen towards young orogen with alpha (h-1000)/2000, clamped
        /// at 0, so 2000 gives 0.5. From 0 to 999 it blends craton towards old orogen with alpha
        /// h/1000, so 250 gives 0.25.
        /// </summary>
        internal void Draw(int x, int y, int DrawX, int DrawY, bool underSeaDrawMode)
        {
            Vector area = new Vector(x, y);
            uint color1 = new ColorList().CRATON_COLOR;
            uint color2 = new ColorList().OLD_OROGEN_COLOR;

            float alpha = 0;

            if (World.areas[area.X, area.Y].height >= 1000)
            {
                alpha = (World.areas[area.X, area.Y].height - 1000) / 2000f;
                if (alpha < 0) alpha = 0;

                color2 = new ColorList().YOUNG_OROGEN_COLOR;
                color1 = new ColorList().OLD_OROGEN_COLOR;
            }
            else if(World.areas[area.X, area.Y].height >= 0)
            {
                alpha = World.areas[area.X, area.Y].height / 1000f;
                if (alpha > 1) alpha = 1;
                if (alpha < 0) alpha = 0;

                color1 = new ColorList().CRATON_COLOR;
                color2 = new ColorList().OLD_OROGEN_COLOR;
            }
            else
            {
                // Below 0 without underSeaDrawMode, alpha stays 0 and the cell shows the plain
                // craton colour.
                if (underSeaDrawMode)
                {
                    // Deep water uses alpha (h+2000)/-6000 to blend floor towards deep, so -5000
                    // gives 0.5. At -2000 alpha is 0 and the colour is pure floor, which matches
                    // the shelf branch, whose alpha is nearly 1 just above -2000.
                    if (World.areas[area.X, area.Y].height <= -2000)
                    {
                        alpha = (World.areas[area.X, area.Y].height - -2000) / -6000f;
                        if (alpha > 1) alpha = 1;
                        if (alpha < 0) alpha = 0;

                        color2 = new ColorList().DEEP_COLOR;
                        color1 = new ColorList().FLOOR_COLOR;
                    }
                    else
                    {
                        // Shallow water uses alpha h/-2000 to blend shelf towards floor, so -500
                        // gives 0.25.
                        alpha = World.areas[area.X, area.Y].height / -2000f;
                        if (alpha > 1) alpha = 1;
                        if (alpha < 0) alpha = 0;

                        color1 = new ColorList().SHELF_COLOR;
                        color2 = new ColorList().FLOOR_COLOR;
                    }
                }
            }

            WorldDrawer.Draw(DrawX, DrawY, color1, 1);
            WorldDrawer.DrawAlpha(DrawX, DrawY, color2, alpha);
        }
        /// <summary>
        /// Fills each -1 cell with the largest of its six neighbours' values plus tilt, provided
        /// one of them is already filled. It reads from HeightLand and writes into the newAge copy,
        /// so a cell filled in this call cannot feed another until the next call. With a positive
        /// tilt, a -1 cell beside 0 cells gets tilt, and its -1 neighbour gets 2 × tilt on the next
        /// call.
        /// </summary>
        private void NewAgeHeight(ref int[,] HeightLand, int tilt)
        {
            int[,] newAge = new int[World.areas.GetLength(0), World.areas.GetLength(1)];
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                    newAge[i, j] = HeightLand[i, j];
            }
            for (int i = 0; i < HeightLand.GetLength(0); i++)
            {
                for (int j = 0; j < HeightLand.GetLength(1); j++)
                {
                    if (HeightLand[i, j] == -1)
                    {
                        #region tmp
                        Vector me = new Vector(i, j);
                        int nearMax = new int[]
                        {
                                HeightLand[(me+new Vector(Angle.Up)).X,(me+new Vector(Angle.Up)).Y],
                                HeightLand[(me+new Vector(Angle.Down)).X,(me+new Vector(Angle.Down)).Y],
                                HeightLand[(me+new Vector(Angle.Left)).X,(me+new Vector(Angle.Left)).Y],
                                HeightLand[(me+new Vector(Angle.Right)).X,(me+new Vector(Angle.Right)).Y],
                                HeightLand[(me+new Vector(me.CompasstoAngle(Compass.East))).X,(me+new Vector(me.CompasstoAngle(Compass.East))).Y],
                                HeightLand[(me+new Vector(me.CompasstoAngle(Compass.West))).X,(me+new Vector(me.CompasstoAngle(Compass.West))).Y]
                        }.Max();
                        #endregion
                        if (nearMax != -1)
                        {
                            newAge[i, j] = nearMax + tilt;
                        }
                    }
                }
            }
            for (int i = 0; i < HeightLand.GetLength(0); i++)
            {
                for (int j = 0; j < HeightLand.GetLength(1); j++)
                {
                    HeightLand[i, j] = newAge[i, j];
                }
            }
        }

        /// <summary>
        /// Adds to this cell's height a class constant scaled by its own plate's speed, which is in
        /// [0, 1), and truncated to int. This happens only when the neighbour in the given
        /// direction is on another plate. Land cells get the young orogen bonus on oceanic plates
        /// and the old orogen bonus on continental ones. Sea cells get the ridge bonus where both
        /// plates are the same type and the trench bonus where they differ.
        /// </summary>
        private void Orogeny(int j, int i, Angle angle)
        {
            Vector checks = new Vector(j, i) + new Vector(angle);
            if (World.areas[j, i].plateNumber == World.areas[checks.X, checks.Y].plateNumber) return;

            //Orogeny
            if (World.plates[World.areas[j, i].plateNumber.Value].isOcean)//Ocean
            {
                if (World.plates[World.areas[checks.X, checks.Y].plateNumber.Value].isOcean)//Ocean
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].height += (int)(Define.RIDGE_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                    else
                        World.areas[j, i].height += (int)(Define.YOUNG_OROGEN_MOUNTAIN_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                }
                else
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].height += (int)(Define.TRENCH_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                    else
                        World.areas[j, i].height += (int)(Define.YOUNG_OROGEN_MOUNTAIN_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                }
            }
            else//Land
            {
                if (World.plates[World.areas[checks.X, checks.Y].plateNumber.Value].isOcean)//Ocean
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].height += (int)(Define.TRENCH_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                    else
                        World.areas[j, i].height += (int)(Define.OLD_OROGEN_MOUNTAIN_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                }
                else
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].height += (int)(Define.RIDGE_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                    else
                        World.areas[j, i].height += (int)(Define.OLD_OROGEN_MOUNTAIN_HEIGHT * World.plates[World.areas[j, i].plateNumber.Value].speed);
                }
            }
        }
        /// <summary>
        /// Returns the mean of the cell and its six neighbours, cast to int, which truncates toward
        /// zero. Seven heights summing to 703 give 100.43 and so 100, and a mean of -0.5 gives 0.
        /// </summary>
        private int Average(int j, int i)
        {
            int[] heights = new int[7];
            Vector check = new Vector(j, i) + new Vector(Angle.Up);
            heights[0] = World.areas[check.X, check.Y].height;
            //Right
            check = new Vector(j, i) + new Vector(Angle.Right);
            heights[1] = World.areas[check.X, check.Y].height;
            //Left
            check = new Vector(j, i) + new Vector(Angle.Left);
            heights[2] = World.areas[check.X, check.Y].height;
            //Down
            check = new Vector(j, i) + new Vector(Angle.Down);
            heights[3] = World.areas[check.X, check.Y].height;
            check = new Vector(j, i) + new Vector(Compass.West);
            heights[4] = World.areas[check.X, check.Y].height;
            check = new Vector(j, i) + new Vector(Compass.East);
            heights[5] = World.areas[check.X, check.Y].height;

            heights[6] = World.areas[j, i].height;

            return (int)heights.Average();
        }
        /// <summary>
        /// Each slope is a height difference across the cell divided by 50000. North takes north
        /// minus south, East takes east minus west, Up takes the grid cell above minus the one
        /// below, and Left takes left minus right. With north at 1000 and south at -1500, NorthTilt
        /// is (1000 - (-1500)) / 50000 = 0.05.
        /// </summary>
        private void Tilt(int i, int j)
        {
            Vector north = new Vector(i, j) + new Vector(Compass.North);
            Vector south = new Vector(i, j) + new Vector(Compass.South);
            Vector east = new Vector(i, j) + new Vector(Compass.East);
            Vector west = new Vector(i, j) + new Vector(Compass.West);
            //Up side check
            Vector checkUp = new Vector(i, j - 1);
            Vector checkDown = new Vector(i, j + 1);
            Vector checkLeft = new Vector(i - 1, j);
            Vector checkRight = new Vector(i + 1, j);

            World.areas[i, j].NorthTilt = (World.areas[north.X, north.Y].height - World.areas[south.X, south.Y].height) / 50000f;
            World.areas[i, j].EastTilt = (World.areas[east.X, east.Y].height - World.areas[west.X, west.Y].height) / 50000f;

            World.areas[i, j].UpTilt = (World.areas[checkUp.X, checkUp.Y].height - World.areas[checkDown.X, checkDown.Y].height) / 50000f;
            World.areas[i, j].LeftTilt = (World.areas[checkLeft.X, checkLeft.Y].height - World.areas[checkRight.X, checkRight.Y].height) / 50000f;
        }
    }
}
