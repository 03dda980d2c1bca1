/*
 * Describes one castle or tower: its name, anchor position, color and the grid positions it
 * covers. Area.inCastle refers to it by its World.CastleList index.
 */
using System.Collections.Generic;

namespace LivingWorldDX
{
    class Castle
    {
        internal string name;
        internal Vector position;
        internal AreaColor areaColor;

        internal List<Vector> contains = new List<Vector>();
        internal Castle(string name, Vector position, AreaColor areaColor)
        {
            this.name = name;
            this.position = position;
            this.areaColor = areaColor;
        }
    }
}
