/*
 * Carves rivers into the shared World.areas grid. For each plate that is not ocean, one random
 * land cell is tried as a source. It is kept only if it has a higher neighbour at or above zero.
 * MountaintoSea then walks downhill from it, marking each cell as river both in the grid and in
 * World.RiverList. The walk stops at the first cell below zero or after 64 steps. Because Lower
 * skips cells already marked river, a walk does not step back onto its own path while another
 * neighbour is open.
 */
using System;
using System.Linq;
using static LivingWorldDX.Macro;

namespace LivingWorldDX
{
    static class RiverMaker
    {
        //川生成クラス
        static internal void Run()
        {
            Random rnd = new Random();

            for (int i = 0; i < World.plates.Length; i++)
            {
                if (!World.plates[i].isOcean)
                {
                    // length is drawn but never read below, so it only advances the random sequence.
                    int length = rnd.Next(Define.RIVER_LENGTH_MIN, Define.RIVER_LENGTH_MAX);
                    // rnd.Next(0) returns 0, so an empty LandList makes this lookup throw.
                    int d = rnd.Next(World.LandList.Count());
                    Vector vector = World.LandList[d];

                    // Higher returns the cell itself when it is at least as high as all four
                    // neighbours, so such a cell never becomes a source.
                    if (Higher(vector) != vector)
                    {
                        if (!(World.areas[Higher(vector).X, Higher(vector).Y].height < 0))
                        {
                            World.areas[vector.X, vector.Y].isRiver = true;
                            World.RiverList.Add(vector);
                            MountaintoSea(vector, false);
                        }
                    }
                }
            }

        }


        static internal bool MountaintoSea(Vector vector, bool evilMode)
        {
            Vector checking = vector;

            // Each call adds at most 64 cells to the river.
            for (int count = 0; count < 64; count++)
            {
                // Lower ranks only the neighbours, so it may pick one higher than checking; the
                // clamp below then lowers that cell.
                Vector lower = Lower(checking);

                // The first cell below zero ends the walk without being marked.
                if (!(World.areas[lower.X, lower.Y].height < 0))
                {
                    World.areas[lower.X, lower.Y].isRiver = true;
                    World.RiverList.Add(lower);

                    if (evilMode) World.areas[lower.X, lower.Y].isEvil = true;
                    // Once any cell on the path is evil, every later cell becomes evil too, even
                    // when evilMode is false.
                    if (World.areas[checking.X, checking.Y].isEvil) World.areas[lower.X, lower.Y].isEvil = true;
                    // Keeps heights along the river non-increasing, and the change is written back
                    // to the shared grid. Checking at 400 with lower at 520 leaves lower at 400,
                    // while lower at 300 stays 300.
                    if (World.areas[checking.X, checking.Y].height < World.areas[lower.X, lower.Y].height)
                        World.areas[lower.X, lower.Y].height = World.areas[checking.X, checking.Y].height;

                }
                else
                {
                    break;
                }

                // If Lower found no unmarked neighbour it returned checking itself. The same cell
                // is then marked and appended to RiverList again on every remaining step.
                checking = lower;
            }
            // Always true, so a caller cannot tell where or why the walk stopped.
            return true;
        }

        /// <summary>
        /// Returns the highest of the cell and its four neighbours. Ties go first to the cell
        /// itself, then y + 1, y - 1, x + 1 and x - 1. With the cell at 300 and both y + 1 and x +
        /// 1 at 500, it returns y + 1.
        /// </summary>
        static Vector Higher(Vector checking)

        {
            float height = new float[] {
                World.areas[new Vector(checking.X, checking.Y + 1).X, new Vector(checking.X, checking.Y + 1).Y].height,
                World.areas[new Vector(checking.X, checking.Y - 1).X, new Vector(checking.X, checking.Y - 1).Y].height,
                World.areas[new Vector(checking.X + 1, checking.Y).X, new Vector(checking.X + 1, checking.Y).Y].height,
                World.areas[new Vector(checking.X - 1, checking.Y).X, new Vector(checking.X - 1, checking.Y).Y].height,
                World.areas[checking.X, checking.Y].height
            }.Max();

            if (World.areas[checking.X, checking.Y].height == height)
                return checking;

            if (World.areas[new Vector(checking.X, checking.Y + 1).X, new Vector(checking.X, checking.Y + 1).Y].height == height)
                return new Vector(checking.X, checking.Y + 1);

            if (World.areas[new Vector(checking.X, checking.Y - 1).X, new Vector(checking.X, checking.Y - 1).Y].height == height)
                return new Vector(checking.X, checking.Y - 1);

            if (World.areas[new Vector(checking.X + 1, checking.Y).X, new Vector(checking.X + 1, checking.Y).Y].height == height)
                return new Vector(checking.X + 1, checking.Y);

            return new Vector(checking.X - 1, checking.Y);
        }

        /// <summary>
        /// Returns the lowest neighbour not yet marked river, trying up, down, right and left at
        /// each sorted height. Example: up is a river at 200, down is a river at 100, right is 400
        /// and left is 200. Height 100 matches only the river, and height 200 then gives left. If
        /// all four are rivers, it returns checking.
        /// </summary>
        internal static Vector Lower(Vector checking)
        {
            Vector up = checking + Vector.Up;
            Vector down = checking + Vector.Down;
            Vector right = checking + Vector.Right;
            Vector left = checking + Vector.Left;

            int[] heights = new int[] {
                World.areas[up.X,up.Y].height,
                World.areas[down.X,down.Y].height,
                World.areas[right.X,right.Y].height,
                World.areas[left.X,left.Y].height,
            };


            Array.Sort(heights);

            for (int i = 0; i < 4; i++)
            {
                if (!World.areas[up.X, up.Y].isRiver && World.areas[up.X, up.Y].height == heights[i])
                {
                    return up;
                }
                if (!World.areas[down.X, down.Y].isRiver && World.areas[down.X, down.Y].height == heights[i])
                {
                    return down;
                }
                if (!World.areas[right.X, right.Y].isRiver && World.areas[right.X, right.Y].height == heights[i])
                {
                    return right;
                }
                if (!World.areas[left.X, left.Y].isRiver && World.areas[left.X, left.Y].height == heights[i])
                {
                    return left;
                }
            }



            return checking;
        }

    }
}
