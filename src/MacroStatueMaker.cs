/*
 * Gives every cell a coarse terrain class from its sea/land contacts and plate boundaries. Update
 * then spreads those classes into unclassified cells, one MakeBase step per call, until every cell
 * has one. Run reads plateNumber, isSea and the plate list, so those must already be set. Draw
 * paints each class in its own colour.
 */
namespace LivingWorldDX
{
    static class MacroStatueMaker
    {
        internal static void Run()
        {
            for (int i = 0; i < World.areas.GetLength(1); i++)
            {
                for (int j = 0; j < World.areas.GetLength(0); j++)
                {
                    // Coast runs before Orogeny for each cell, so a cell on both a shoreline and a
                    // plate boundary ends up with its plate-boundary class.
                    Coast(j, i, Angle.Up);
                    Coast(j, i, Angle.Right);
                    Coast(j, i, Angle.Down);
                    Coast(j, i, Angle.Left);
                    Orogeny(j, i, Angle.Up);
                    Orogeny(j, i, Angle.Right);
                    Orogeny(j, i, Angle.Down);
                    Orogeny(j, i, Angle.Left);
                }
            }
        }
        public static bool Update()
        {
            MakeBase make = new MakeBase(f => f.macroStatue == null, (f, g) => { f.macroStatue = g.macroStatue; return f; });
            make.Update();
            // Returns true only when no cell has a null class. Each call builds a fresh MakeBase,
            // so each call advances the growth by one random step.
            return make.Check();
        }
        internal static void Draw(int x, int y, int j, int i)
        {
            Vector area = new Vector(x, y);
            switch (World.areas[area.X, area.Y].macroStatue)
            {
                case MacroStatue.OldOrogen:
                    WorldDrawer.Draw(j, i, new ColorList().OLD_OROGEN_COLOR, 1);
                    break;
                case MacroStatue.YoungOrogen:
                    WorldDrawer.Draw(j, i, new ColorList().YOUNG_OROGEN_COLOR, 1);
                    break;
                case MacroStatue.Craton:
                    WorldDrawer.Draw(j, i, new ColorList().CRATON_COLOR, 1);
                    break;
                case MacroStatue.Deep:
                    WorldDrawer.Draw(j, i, new ColorList().DEEP_COLOR, 1);
                    break;
                case MacroStatue.Floor:
                    WorldDrawer.Draw(j, i, new ColorList().FLOOR_COLOR, 1);
                    break;
                case MacroStatue.Shelf:
                    WorldDrawer.Draw(j, i, new ColorList().SHELF_COLOR, 1);
                    break;
                default:
                    // Cells that are still unclassified draw with alpha 0.
                    WorldDrawer.Draw(j, i, new ColorList().NONE_COLOR, 0);
                    break;
            }
        }

        private static void Coast(int j, int i, Angle angle)
        {
            Vector checks = new Vector(j, i) + new Vector(angle);
            // Only a cell whose sea/land state differs from this neighbour counts as shoreline. A
            // sea cell with several land neighbours is added to CoastList once for each of them.
            if (World.areas[j, i].isSea == World.areas[checks.X, checks.Y].isSea) return;
            World.areas[j, i].isCoast = true;
            if (World.areas[j, i].isSea)
            {
                World.areas[j, i].macroStatue = MacroStatue.Shelf;
                World.CoastList.Add(new Vector(j, i));
            }
            else
            {
                World.areas[j, i].macroStatue = MacroStatue.Craton;
            }
        }
        private static void Orogeny(int j, int i, Angle angle)
        {
            Vector checks = new Vector(j, i) + new Vector(angle);
            // Cells whose neighbour is on the same plate are skipped; plateNumber.Value below
            // assumes every cell already has a plate.
            if (World.areas[j, i].plateNumber == World.areas[checks.X, checks.Y].plateNumber) return;

            //Orogeny
            if (World.plates[World.areas[j, i].plateNumber.Value].isOcean)//Ocean
            {
                if (World.plates[World.areas[checks.X, checks.Y].plateNumber.Value].isOcean)//Ocean
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].macroStatue = MacroStatue.Floor;
                    else
                        World.areas[j, i].macroStatue = MacroStatue.YoungOrogen;
                }
                else
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].macroStatue = MacroStatue.Deep;
                    else
                        World.areas[j, i].macroStatue = MacroStatue.YoungOrogen;
                }
            }
            else//Land
            {
                if (World.plates[World.areas[checks.X, checks.Y].plateNumber.Value].isOcean)//Ocean
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].macroStatue = MacroStatue.Floor;
                    else
                        World.areas[j, i].macroStatue = MacroStatue.OldOrogen;
                }
                else
                {
                    if (World.areas[j, i].isSea)
                        World.areas[j, i].macroStatue = MacroStatue.Floor;
                    else
                        World.areas[j, i].macroStatue = MacroStatue.OldOrogen;
                }
            }
        }
    }
}
