/*
 * Places castles, towers, bridges and villages on the generated terrain. CastlesAsAreas visits
 * each plate once and finds its highest area. On a land plate it walks downhill a random number of
 * steps to site a castle, then links it to a village with RoadLiner; on an ocean plate it raises a
 * tower at the peak itself. The peak then becomes evil ground if it is a young orogen, and
 * otherwise a river is run from it to the sea. Castle and Tower both append a new Castle to
 * World.CastleList and record its index in every covered area's inCastle, so CastleList indices
 * must stay stable.
 */
using System;
using System.Linq;

namespace LivingWorldDX
{
    static class Builder
    {
        internal static void CastlesAsAreas()
        {
            var random = new Random();
            for (int i = 0; i < World.plates.Length; i++) {
                var heights = new int[World.plates[i].contains.Count];
                for (int j = 0; j < World.plates[i].contains.Count; j++) {
                    var pos = World.plates[i].contains[j];
                    heights[j] = World.areas[pos.X, pos.Y].height;
                }
                // Array.IndexOf returns the first of several equally high areas. A plate with no
                // areas would make Max throw, so each plate needs at least one area.
                var maximumPos = World.plates[i].contains[Array.IndexOf(heights, heights.Max())];
                var lower = maximumPos;
                if (!(World.plates[i].isOcean)) {
                    // The step limit is drawn once, from 4 to 29.
                    for(int k = 0, limit = random.Next(Define.CASTLE_MOUNTAIN_DISTANCE_MIN, Define.CASTLE_MOUNTAIN_DISTANCE_MAX); k < limit; k++)
                    {
                        // Each step moves to the position RiverMaker.Lower returns, but the walk
                        // stops before a position with negative height, so lower never moves onto
                        // such an area.
                        var next = RiverMaker.Lower(lower);
                        if (World.areas[next.X, next.Y].height < 0) break;
                        lower = next;
                    }
                    // Random.Next excludes its upper bound, so height and width range from the MIN
                    // value up to one less than the MAX value.
                    int height = random.Next(Define.CASTLE_HEIGHT_MIN, Define.CASTLE_HEIGHT_MAX);
                    int width = random.Next(Define.CASTLE_WIDTH_MIN, Define.CASTLE_WIDTH_MAX);
                    Castle(lower, width, height, random);
                    // The position RoadLiner.Run returns from the castle site is marked as a
                    // village.
                    var village = RoadLiner.Run(lower, 40);
                    World.areas[village.X, village.Y].isVillage = true;
                }
                else
                {
                    int height = random.Next(Define.TOWER_HEIGHT_MIN, Define.TOWER_HEIGHT_MAX);
                    // The tower color cycles with the plate index: plates 0, 5 and 10 share
                    // AreaColor 0, plates 1 and 6 share AreaColor 1, and so on.
                    Tower(lower, height, random, (AreaColor)(i % 5));
                }
                // A null macroStatue compares unequal here, so such a peak gets a river.
                if (World.areas[maximumPos.X, maximumPos.Y].macroStatue == MacroStatue.YoungOrogen)
                {
                    EvilMaker.Run(maximumPos);
                }
                else RiverMaker.MountaintoSea(maximumPos, false);
            }
        }

        internal static void Blidge(int tr) {
            // Without this return, random.Next(0) would yield 0 and indexing the empty list would
            // throw. Points are drawn with replacement, so the same river cell can be picked twice
            // and fewer than tr bridges may appear.
            if (World.RiverList.Count() == 0) return;
            var random = new Random();
            for(int i = 0; i < tr; i++)
            {
                int num = random.Next(World.RiverList.Count());
                var point = World.RiverList[num];
                World.areas[point.X, point.Y].isBridge = true;
            }
        }
        internal static void Village(int tr)
        {
            var random = new Random();
            for (int i = 0; i < tr; i++)
            {
                // Draws a start cell from LandList and a run length of 0 to 9, so LandList must
                // not be empty.
                int num = random.Next(World.LandList.Count());
                int length = random.Next(10);
                var point = World.LandList[num];
                if(!World.areas[point.X, point.Y].isRiver && !World.areas[point.X, point.Y].isSea)
                {
                    World.areas[point.X, point.Y].isVillage = true;
                }
                for (int j = 0; j < length; j++)
                {
                    // Marks the length tiles left of the start one by one, without the river or
                    // sea check applied above.
                    World.areas[(point + Vector.Left).X, point.Y].isVillage = true;
                    point += Vector.Left;
                }
            }
        }

        /// <summary>
        /// The footprint is a width-by-height block extending left and up from pos. In the bottom
        /// row, columns from i = 2 onward that land on negative height are marked as sea and left
        /// out, and a marked column stays out of every row above. From the second row up, each
        /// column has a one-in-three chance per cell of closing for the rows after it. As a result,
        /// rows 0 and 1 cover the same columns and the top edge turns ragged.
        /// </summary>
        internal static void Castle(Vector pos, int width, int height, Random random)
        {
            //まず名前と色を決める
            var castle = new Castle(
                Naming.Run(random.Next(2, 5), random) + "じょう",
                pos,
                (AreaColor)random.Next(5));
            World.CastleList.Add(castle);

            //海に着弾し得る長さ
            int maxLength = width;
            //海に出たエリア
            var isSea = new bool[width];

            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < maxLength; i++)
                {
                    var worldPos = pos + new Vector(-i, -j);
                    //最下層に関しては、海の上には航路を作らない。入り口を通って、川面に到達する。
                    if (j == 0 && i > 1 && World.areas[worldPos.X, worldPos.Y].height < 0)
                    {
                        //ヒットした。
                        isSea[i] = true;
                    }
                    if (!isSea[i])
                    {
                        // Count() - 1 is the index of the castle just added above, which is the
                        // value Area.CastleNum later looks up.
                        World.areas[worldPos.X, worldPos.Y].inCastle.Add(World.CastleList.Count() - 1);
                        World.CastleList[World.CastleList.Count() - 1].contains.Add(worldPos);
                    }
                    if (j > 0 && random.Next(3) == 0) isSea[i] = true;
                }
            }
        }

        internal static void Tower(Vector pos, int height, Random random, AreaColor color)
        {
            //まず名前と色を決める
            var castle = new Castle(
                Naming.Run(random.Next(2, 5), random) + "のとう",
                pos,
                color);
            World.CastleList.Add(castle);

            // Only the base area stores the height. The loop below covers height + 1 areas going
            // straight up from pos, because it includes j = height.
            World.areas[pos.X, pos.Y].TowerHeight = height;

            for (int j = 0; j <= height; j++)
            {
                var worldPos = pos + new Vector(0, -j);
                World.areas[worldPos.X, worldPos.Y].inCastle.Add(World.CastleList.Count() - 1);
                World.CastleList[World.CastleList.Count() - 1].contains.Add(worldPos);
            }
        }
    }
}
