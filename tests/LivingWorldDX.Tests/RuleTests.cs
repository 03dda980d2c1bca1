/*
 * Checks small world rules, each on a fresh World: the bit mask from Macro.NearCheck4, the length
 * and kana of Naming.Run, where Builder.Village puts villages, and that PlateMaker.Run seeds
 * plates 0 to 14 on one cell each.
 */
using System;
using System.Linq;
using Xunit;

namespace LivingWorldDX.Tests
{
    public class RuleTests
    {
        [Fact]
        public void NearCheck4SetsLeftRightDownUpAsEightFourTwoOne()
        {
            new World();
            Func<Area, bool> marked = a => a.isSea;
            // Marks are added left, right, down, then up, so the sums trace the bits: 8, then 8 +
            // 4 = 12, 12 + 2 = 14 and 14 + 1 = 15.
            Assert.Equal(0, Macro.NearCheck4(10, 10, marked));
            World.areas[9, 10].isSea = true;
            Assert.Equal(8, Macro.NearCheck4(10, 10, marked));
            World.areas[11, 10].isSea = true;
            Assert.Equal(12, Macro.NearCheck4(10, 10, marked));
            World.areas[10, 11].isSea = true;
            Assert.Equal(14, Macro.NearCheck4(10, 10, marked));
            World.areas[10, 9].isSea = true;
            Assert.Equal(15, Macro.NearCheck4(10, 10, marked));
        }

        [Fact]
        public void NamingGivesLengthKanaFromTheAskedVowels()
        {
            var random = new Random(1);
            for (int length = 2; length < 6; length++)
            {
                var name = Naming.Run(length, random);
                Assert.Equal(length, name.Length);
                Assert.All(name, c => Assert.InRange(c, 'ぁ', 'ゖ'));
            }
            // With vowels = 1 only the あ column is drawn, so all 40 kana come from the ten row
            // heads.
            Assert.All(Naming.Run(40, random, 1), c => Assert.Contains(c, "あかさたなはまらがざ"));
        }

        [Fact]
        public void VillagesRunLeftFromTheirLandTile()
        {
            new World();
            World.LandList.Add(new Vector(20, 7));
            Builder.Village(30);
            var villages = World.areas.Cast<Area>().Select((a, k) => new { a, x = k / 64, y = k % 64 }).Where(t => t.a.isVillage).ToList();
            // Lengths are below 10, so no village lies further left than 11.
            Assert.All(villages, t => { Assert.Equal(7, t.y); Assert.InRange(t.x, 11, 20); });
            // The villages must form one unbroken run ending at x = 20: with n villages the sorted
            // x values are 21 − n through 20, so 3 villages give 18, 19 and 20.
            Assert.Equal(Enumerable.Range(21 - villages.Count, villages.Count), villages.Select(t => t.x).OrderBy(x => x));
        }

        [Fact]
        public void EveryPlateIsSeededOnACellOfItsOwn()
        {
            // Seeding is random, so 300 fresh worlds are tried; each must hold exactly 15 seeded
            // cells, one for each plate 0 to 14, so no two plates share a cell.
            for (int n = 0; n < 300; n++)
            {
                new World();
                PlateMaker.Run();
                var seeded = World.areas.Cast<Area>().Where(a => a.plateNumber != null).Select(a => a.plateNumber.Value);
                Assert.Equal(Enumerable.Range(0, 15), seeded.OrderBy(p => p));
            }
        }
    }
}
