/*
 * Decides sea and land one plate at a time. Run(n) scatters sea and land seeds on the border cells
 * of plate n. Repeated Update(n) calls spread the seeds across the grid until plate n is fully
 * set, then commit them to isSea. Seeds land only on unset cells, and Update clears whatever has
 * spread onto higher-numbered plates, which leaves those plates unset.
 */
using System;
namespace LivingWorldDX
{
    static class SeaMaker
    {
        public static void Run(int n)
        {
            Random rand = new Random();
            if (World.plates[n].isOcean)
            {
                // The bound is a fresh rand.Next draw at every test, so the loop stops at the
                // first draw not greater than j and the seed count varies. The plate needs at
                // least one border cell; with none, indexing the empty list throws.
                for (int j = 0; j < rand.Next(Define.OCEANIC_PLATES_SEASEED_MIN, Define.OCEANIC_PLATES_SEASEED_MAX); j++)
                {
                    Vector loc = World.plates[n].borders[rand.Next(World.plates[n].borders.Count)];
                    // Only unset cells take a seed, so a sea seed, placed first, wins over a land
                    // seed that hits the same cell.
                    if (World.areas[loc.X, loc.Y].isSeaMaking == null)
                        World.areas[loc.X, loc.Y].isSeaMaking = true;
                }
                for (int j = 0; j < rand.Next(Define.OCEANIC_PLATES_LANDSEED_MIN, Define.OCEANIC_PLATES_LANDSEED_MAX); j++)
                {
                    Vector loc = World.plates[n].borders[rand.Next(World.plates[n].borders.Count)];
                    if (World.areas[loc.X, loc.Y].isSeaMaking == null)
                        World.areas[loc.X, loc.Y].isSeaMaking = false;
                }
            }
            else
            {
                for (int j = 0; j < rand.Next(Define.CONTINENTAL_PLATES_SEASEED_MIN, Define.CONTINENTAL_PLATES_SEASEED_MAX); j++)
                {
                    Vector loc = World.plates[n].borders[rand.Next(World.plates[n].borders.Count)];
                    if (World.areas[loc.X, loc.Y].isSeaMaking == null)
                        World.areas[loc.X, loc.Y].isSeaMaking = true;
                }
                for (int j = 0; j < rand.Next(Define.CONTINENTAL_PLATES_LANDSEED_MIN, Define.CONTINENTAL_PLATES_LANDSEED_MAX); j++)
                {
                    Vector loc = World.plates[n].borders[rand.Next(World.plates[n].borders.Count)];
                    if (World.areas[loc.X, loc.Y].isSeaMaking == null)
                        World.areas[loc.X, loc.Y].isSeaMaking = false;
                }
            }
        }
        public static bool Update(int n)
        {
            MakeBase make = new MakeBase(f => f.isSeaMaking == null, (f, g) => { f.isSeaMaking = g.isSeaMaking; return f; });
            make.Update();

            bool flag = true;
            for (int i = 0; i < World.areas.GetLength(0); i++)
            {
                for (int j = 0; j < World.areas.GetLength(1); j++)
                {
                    // Done only when every cell of plate n has a value; cells of other plates may
                    // still be unset.
                    if (World.areas[i, j].plateNumber == n && World.areas[i, j].isSeaMaking == null)
                    {
                        flag = false;
                    }
                }
            }
            if (flag)
            {
                for (int i = 0; i < World.areas.GetLength(0); i++)
                {
                    for (int j = 0; j < World.areas.GetLength(1); j++)
                    {
                        // Cells of higher-numbered plates lose what spread into them, while plate
                        // n and lower-numbered plates keep and commit their values. A null
                        // plateNumber compares as false here.
                        if (World.areas[i, j].plateNumber > n)
                            World.areas[i, j].isSeaMaking = null;
                        if (World.areas[i, j].isSeaMaking != null)
                            World.areas[i, j].isSea = World.areas[i, j].isSeaMaking.Value;
                    }
                }
            }
            return flag;
        }
        internal static void Draw(int x, int y, int j, int i)
        {
            Vector area = new Vector(x, y);
            switch (World.areas[area.X, area.Y].isSeaMaking)
            {
                case true:
                    WorldDrawer.Draw(j, i, new ColorList().SEA_COLOR, 1);
                    break;
                case false:
                    WorldDrawer.Draw(j, i, new ColorList().LAND_COLOR, 1);
                    break;
                default:
                    WorldDrawer.Draw(j, i, new ColorList().NONE_COLOR, 0);
                    break;
            }
        }
    }
}
