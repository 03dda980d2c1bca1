using System.Linq;
using Xunit;

namespace LivingWorldDX.Tests
{
    public class ClimateTests
    {
        /// <summary>Classes one tile of a fresh world whose months are at these °C, with rain enough for no B class.</summary>
        static string ClimateOf(params float[] celsius)
        {
            new World();
            var area = World.areas[5, 5];
            area.temperature = celsius.Select(c => c + 273.15f).ToArray();
            area.rainfall = Enumerable.Repeat(100f, 12).ToArray();
            KoppenMaker.Run();
            return KoppenMaker.GetStrings(area.koppen);
        }

        [Fact]
        public void InfoWindowNamesIceTundraAndTheTenDegreeMonthCount()
        {
            Assert.Equal("ひょうせつ", ClimateOf(Enumerable.Repeat(-5f, 12).ToArray()));
            Assert.Equal("ツンドラ", ClimateOf(-5, -5, -5, -5, -5, 5, -5, -5, -5, -5, -5, -5));
            // Three months at or above 10 °C make c, five make b.
            Assert.Equal("アフリカこうげん", ClimateOf(5, 5, 5, 12, 12, 12, 5, 5, 5, 5, 5, 5));
            Assert.Equal("アンデス", ClimateOf(5, 5, 5, 12, 12, 12, 12, 12, 5, 5, 5, 5));
        }

        [Fact]
        public void VectorsAreEqualByCoordinates()
        {
            Assert.True(new Vector(3, 4) == new Vector(3, 4));
            Assert.True(new Vector(3, 4) != new Vector(4, 3));
            Assert.True(new Vector(-1, 0) == new Vector(63, 0));
        }

        [Fact]
        public void WindCarriesAHotTilesHeatToItsOwnNeighbours()
        {
            new World();
            foreach (var area in World.areas)
                area.temperature[0] = 280f;
            World.areas[10, 40].temperature[0] = 380f;
            WindMaker.Run(0);

            Assert.True(World.areas[9, 40].temperature[0] > 281f);
            foreach (var near in new[] { World.areas[39, 10], World.areas[41, 10], World.areas[40, 9], World.areas[40, 11] })
                Assert.InRange(near.temperature[0], 279.9f, 280.1f);
        }
    }
}
