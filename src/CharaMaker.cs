/*
 * Creates Define.CHARACTORS characters at random cells of World.areas and appends them to
 * World.CharaList. Positions can repeat and are not checked for land or sea.
 */
using System;

namespace LivingWorldDX
{
    class CharaMaker
    {
        internal static void Run()
        {
            var random = new Random();
            for (int i = 0; i < Define.CHARACTORS; i++)
            {
                var position = new Vector(random.Next(World.areas.GetLength(0)), random.Next(World.areas.GetLength(1)));
                var chara = new Chara();
                chara.Position = position;
                World.CharaList.Add(chara);
            }
        }
    }
}
