/*
 * Draws each cell of the given list in one fixed FCColor colour through WorldDrawer.Draw.
 */
using System.Collections.Generic;

namespace LivingWorldDX
{
    static class SupportLineDrawer
    {
        static internal void DrawEquator(List<Vector> EQUATOR)
        {
            foreach (Vector vector in EQUATOR)
            {
                WorldDrawer.Draw(vector.X, vector.Y, FCColor.GetColor(1, 6), 0);
            }
        }
    }
}
