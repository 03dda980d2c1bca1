/*
 * Lays a road across World.areas. Run marks the start cell and the one below it, then takes 64
 * more steps. Each step goes to the cell Lower picks or, when none fits, to a step built from the
 * angle of the offset from Start. The last cell reached is returned. Lower favours the gentlest
 * drop, so the road descends slowly rather than straight down.
 */
using System.Collections.Generic;
using System.Linq;
using static LivingWorldDX.Macro;

namespace LivingWorldDX
{
    static class RoadLiner
    {
        internal static Vector Run(Vector Start, int length)
        {
            World.areas[Start.X, Start.Y].isRoad = true;

            Vector temp = Start + Vector.Down;
            World.areas[temp.X, temp.Y].isRoad = true;

            for (int i = 0; i < 64; i++)
            {
                Vector vector = Lower(temp);
                if (vector == temp)
                {
                    // No lower unmarked neighbour exists, so the step is built from the angle of
                    // temp minus Start, and it is marked even if already road.
                    vector = temp + new Vector((temp - Start).Angle);
                }

                World.areas[vector.X, vector.Y].isRoad = true;

                temp = vector;
            }
            return temp;
        }

        internal static Vector Lower(Vector checking)
        {
            int check = World.areas[checking.X, checking.Y].height;
            Vector up = checking + Vector.Up;
            Vector down = checking + Vector.Down;
            Vector right = checking + Vector.Right;
            Vector left = checking + Vector.Left;


            Dictionary<int, int> heights = new Dictionary<int, int> {
                {0,World.areas[up.X,up.Y].height},
                {1,World.areas[down.X,down.Y].height},
                {2,World.areas[right.X,right.Y].height},
                {3,World.areas[left.X,left.Y].height},
            };

            Vector[] vectors = { up, down, right, left };
            // The highest neighbour is tried first. From 500 with neighbours 600, 480, 300 and
            // 450, 600 fails lowDiv and 480 is taken. OrderByDescending is stable, so equal
            // heights keep the up, down, right, left order.
            foreach (var i in heights.OrderByDescending(i => i.Value))
            {
                if (lowDiv(vectors[i.Key], check))
                {
                    return vectors[i.Key];
                }
            }



            return checking;
        }

        static bool lowDiv(Vector vector, int border)
        {
            if (World.areas[vector.X, vector.Y].isRoad) return false;
            
            return World.areas[vector.X, vector.Y].height < border;
        }
    }
}
