/*
 * Seeds one unclaimed cell per plate and gives each plate a type, a speed and a name. Update then
 * grows plate numbers across the grid one MakeBase step per call. Once every cell has a plate,
 * Update fills each plate's contains list.
 */
using System;
namespace LivingWorldDX
{
    static class PlateMaker
    {
        public static void Run()
        {
            Random rand = new Random();
            for (int i = 0; i < World.plates.Length; i++)
            {
                // The first OCEANIC_PLATES indices are oceanic and the rest continental; speed is
                // uniform in [0, 1).
                bool isOcean = i < Define.OCEANIC_PLATES;
                float speed = (float)rand.NextDouble();
                Vector centor = new Vector(rand.Next(World.areas.GetLength(0)), rand.Next(World.areas.GetLength(1)));
                // Re-rolls until the centre lands on a cell that no earlier plate has claimed.
                while (World.areas[centor.X, centor.Y].plateNumber != null)
                    centor = new Vector(rand.Next(World.areas.GetLength(0)), rand.Next(World.areas.GetLength(1)));
                World.plates[i] = new Plate(isOcean, speed, centor, Naming.Run(rand.Next(2, 6), rand, 3));
                // Seeds the fill, each plate on a cell of its own.
                World.areas[centor.X, centor.Y].plateNumber = i;

            }
        }
        public static bool Update()
        {
            MakeBase make = new MakeBase(f => f.plateNumber == null, (f, g) => { f.plateNumber = g.plateNumber; return f; });
            make.Update();
            if (make.Check())
            {
                // Check has just confirmed that every cell has a plate, so plateNumber.Value
                // cannot fail here.
                for (int i = 0; i < World.areas.GetLength(0); i++)
                {
                    for (int j = 0; j < World.areas.GetLength(1); j++)
                    {
                        World.plates[World.areas[i, j].plateNumber.Value].contains.Add(new Vector(i, j));
                    }
                }
                return true;
            }
            return false;
        }
        internal static void Draw(int j, int i, int drawX, int drawY)
        {
            Vector area = new Vector(j, i);
            if (World.areas[area.X, area.Y].plateNumber != null)
            {
                WorldDrawer.Draw(drawX, drawY, FCColor.GetColor(World.areas[area.X,area.Y].plateNumber.Value), 1);
            }
            else
                WorldDrawer.Draw(drawX, drawY, new ColorList().NONE_COLOR, 0);
        }
    }
}
