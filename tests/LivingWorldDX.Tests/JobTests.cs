/*
 * Drives the game through its public loop methods as a player would. Hold sets a key in
 * DX.KeyState for one action and clears it even if that action throws, so a held key never leaks
 * into the next test. Generation is stepped with World.Update until a private make-state field,
 * read by reflection, reaches BiomeMaking.
 */
using System;
using System.Linq;
using System.Reflection;
using DxLibDLL;
using Xunit;

// The game keeps its state in statics (World.areas …), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LivingWorldDX.Tests
{
    public class JobTests
    {
        /// <summary>Holds a key in the stand-in's key array, as the window would, while action runs.</summary>
        internal static void Hold(int key, Action action)
        {
            DX.KeyState[key] = 1;
            try { action(); }
            finally { DX.KeyState[key] = 0; }
        }

        static WorldMakeState StateOf(World world)
        {
            // The field is private, so reflection reads it; if worldMakeState is renamed, GetField
            // returns null and GetValue throws here at run time.
            return (WorldMakeState)typeof(World).GetField("worldMakeState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(world);
        }

        [Fact]
        public void GenerationGrowsPlatesSeasCastlesAndClimates()
        {
            var world = new World();
            while (StateOf(world) != WorldMakeState.BiomeMaking)
                world.Update();
            // One more Update after BiomeMaking is reached runs that step, so the climate check
            // below sees climates set.
            world.Update();

            var tiles = World.areas.Cast<Area>().ToList();
            Assert.All(tiles, a => Assert.NotNull(a.plateNumber));
            Assert.Contains(tiles, a => a.isSea);
            Assert.Contains(tiles, a => !a.isSea);
            Assert.Equal(World.plates.Length, World.CastleList.Count);
            for (int i = 0; i < World.plates.Length; i++)
                Assert.EndsWith(World.plates[i].isOcean ? "のとう" : "じょう", World.CastleList[i].name);
            Assert.All(tiles.Where(a => a.height >= 0), a => Assert.NotEqual(Koppen.None, a.koppen));
        }

        [Fact]
        public void RightArrowMovesTheCursorAndWrapsAtTheEdge()
        {
            var game = new Game();
            Hold(DX.KEY_INPUT_RIGHT, game.Update);
            Assert.Equal("(1,0)", game.Cursor.ToString());

            game.Cursor = new Vector(63, 5);
            Hold(DX.KEY_INPUT_RIGHT, game.Update);
            Assert.Equal("(0,5)", game.Cursor.ToString());
        }

        [Fact]
        public void ReturnRegeneratesTheWorldOncePerPress()
        {
            var game = new Game();
            // Two Updates with no key held come first; then the first held Update must replace
            // World.areas and the second, with Return still down, must leave it, so a held key
            // counts as one press.
            game.Update();
            game.Update();
            var old = World.areas;

            Hold(DX.KEY_INPUT_RETURN, () =>
            {
                game.Update();
                Assert.NotSame(old, World.areas);
                old = World.areas;
                game.Update();
            });
            Assert.Same(old, World.areas);
        }

        [Fact]
        public void EscapeEndsTheLoop()
        {
            var looper = new Looper();
            Assert.True(looper.Loop());
            Hold(DX.KEY_INPUT_ESCAPE, () => Assert.False(looper.Loop()));
        }
    }
}
