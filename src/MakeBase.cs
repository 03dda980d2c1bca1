/*
 * Performs one random growth step of a flood fill over World.areas for whichever field the two
 * delegates select. checknull tells whether a cell still lacks the value, and insert copies the
 * value from a staged cell into the live one. Update builds its result in newAge, reading only the
 * live grid, and then writes it back, so a value spreads at most one cell per call. Callers make a
 * new instance for each step and call Update, then Check.
 */
using System;
namespace LivingWorldDX
{
    class MakeBase
    {
        Func<Area, bool> checknull;
        Func<Area, Area, Area> insert;

        /// <summary>
        /// Cells that already hold a value keep their own; otherwise the neighbour is returned, or
        /// a fresh (null) Area when the neighbour is null too, since that live cell may be filled
        /// later in the same pass.
        /// </summary>
        private static Area Extend(int j, int i, Angle check, Func<Area, bool> checknull)
        {
            if (!checknull(World.areas[j, i]))
                return World.areas[j, i];
            Vector tmp = new Vector(j, i) + new Vector(check);
            return checknull(World.areas[tmp.X, tmp.Y]) ? new Area() : World.areas[tmp.X, tmp.Y];
        }
        /// <summary>
        /// Staging grid that starts as blank Areas, so each position first counts as unfilled to
        /// checknull.
        /// </summary>
        Area[,] newAge = new Area[World.areas.GetLength(0), World.areas.GetLength(1)];
        static Random rand = new Random();
        internal MakeBase(Func<Area, bool> checknull, Func<Area, Area, Area> insert)
        {
            this.checknull = checknull;
            this.insert = insert;
            #region init
            // Reseeded per instance from the shared generator, so instances made in quick
            // succession still make different choices.
            rand = new Random(rand.Next());
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                    newAge[i, j] = new Area();
            }
            #endregion
        }
        internal void Update()
        {
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                {
                    // Each unfilled cell looks in one of six random directions. A cell whose only
                    // filled neighbour is on its left copies it only when the roll is 2, a
                    // one-in-six chance per call.
                    if (checknull(newAge[j, i]))
                    {
                        switch (rand.Next(6))
                        {
                            case 0:
                                newAge[j, i] = Extend(j, i, Angle.Up, checknull);
                                break;
                            case 1:
                                newAge[j, i] = Extend(j, i, Angle.Down, checknull);
                                break;
                            case 2:
                                newAge[j, i] = Extend(j, i, Angle.Left, checknull);
                                break;
                            case 3:
                                newAge[j, i] = Extend(j, i, Angle.Right, checknull);
                                break;
                            case 4:
                                newAge[j, i] = Extend(j, i, new Vector(j, i).CompasstoAngle(Compass.West), checknull);
                                break;
                            case 5:
                                newAge[j, i] = Extend(j, i, new Vector(j, i).CompasstoAngle(Compass.East), checknull);
                                break;
                        }
                    }

                }
            }
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                    World.areas[j, i] = insert(World.areas[j, i], newAge[j, i]);
            }
        }
        internal bool Check()
        {
            // Returns true only when no live cell still lacks the value.
            bool flag = true;
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                {
                    if (checknull(World.areas[j, i]))
                    {
                        flag = false;
                    }
                }
            }
            return flag;
        }
    }
}
