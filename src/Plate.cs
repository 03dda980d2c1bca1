/*
 * Holds one plate: its ocean flag, speed, centre cell and name, plus the cells it owns in
 * contains, which PlateMaker.Update fills once every cell has a plate.
 */
using System.Collections.Generic;
namespace LivingWorldDX
{
    class Plate
    {
        internal readonly bool isOcean;
        internal readonly float speed;
        internal readonly Vector centor;
        internal readonly string name;
        /// <summary>
        /// Rebuilt on every read from the cells in contains that pass Macro.NearCheckAll with a
        /// test for a differing plate number.
        /// </summary>
        internal List<Vector> borders
        {
            get
            {
                List<Vector> list = new List<Vector>();
                foreach (Vector loc in contains)
                    if (
                    Macro.NearCheckAll(loc.X, loc.Y,
                    (me, other) =>
                    {
                        return me.plateNumber != other.plateNumber;
                    }))
                        list.Add(loc);
                return list;
            }
        }
        internal readonly List<Vector> contains = new List<Vector>();
        internal Plate(bool isOcean, float speed, Vector centor, string name)
        {
            this.isOcean = isOcean;
            this.speed = speed;
            this.centor = centor;
            this.name = name;
        }
    }
}
