using System.Linq;
using Xunit;

namespace LivingWorldDX.Tests
{
    public class ClimateTests
    {
        /// <summary>Classes one tile of a fresh world whose months are at these °C, with 100 mm a month (no B class) unless rainfall is given.</summary>
        static string ClimateOf(float[] celsius, float[] rainfall = null)
        {
            new World();
            var area = World.areas[5, 5];
            area.temperature = celsius.Select(c => c + 273.15f).ToArray();
            area.rainfall = rainfall ?? Enumerable.Repeat(100f, 12).ToArray();
            KoppenMaker.Run();
            return KoppenMaker.GetStrings(area.koppen);
        }

        [Fact]
        public void InfoWindowNamesIceTundraAndTheTenDegreeMonthCount()
        {
            Assert.Equal("ひょうせつ", ClimateOf(Enumerable.Repeat(-5f, 12).ToArray()));
            Assert.Equal("ツンドラ", ClimateOf(new float[] { -5, -5, -5, -5, -5, 5, -5, -5, -5, -5, -5, -5 }));
            // Three months at or above 10 °C make c, five make b.
            Assert.Equal("かいようせいあかんたい", ClimateOf(new float[] { 5, 5, 5, 12, 12, 12, 5, 5, 5, 5, 5, 5 }));
            Assert.Equal("せいがんかいよう", ClimateOf(new float[] { 5, 5, 5, 12, 12, 12, 12, 12, 5, 5, 5, 5 }));
        }

        [Fact]
        public void KoppenTellsDryWintersMonsoonsAndDeserts()
        {
            // Even rain is f; a summer peak over ten times the driest month is w.
            Assert.Equal("アンデス", ClimateOf(new float[] { 5, 5, 5, 12, 12, 12, 12, 12, 5, 5, 5, 5 },
                new float[] { 20, 20, 20, 300, 300, 300, 300, 300, 20, 20, 20, 20 }));
            // A driest month of 50 mm passes 100 − 0.04 × the 3350 mm year.
            Assert.Equal("ねったいモンスーン", ClimateOf(Enumerable.Repeat(25f, 12).ToArray(),
                new float[] { 50, 300, 300, 300, 300, 300, 300, 300, 300, 300, 300, 300 }));
            // 240 mm at 20 °C is under the desert limit 10 × (20 + 14) = 340.
            Assert.Equal("ねったいさばく", ClimateOf(Enumerable.Repeat(20f, 12).ToArray(), Enumerable.Repeat(20f, 12).ToArray()));
        }

        [Fact]
        public void VectorsAreEqualByCoordinates()
        {
            Assert.True(new Vector(3, 4) == new Vector(3, 4));
            Assert.True(new Vector(3, 4) != new Vector(4, 3));
            Assert.True(new Vector(-1, 0) == new Vector(63, 0));
        }

        [Fact]
        public void VectorAnglesAndDistancesFollowBothAxes()
        {
            Assert.Equal(Angle.Left, new Vector(Angle.Left).Angle);
            Assert.Equal(Angle.Up, new Vector(Angle.Up).Angle);
            Assert.Equal(4, Vector.Distance(new Vector(5, 5), new Vector(5, 9)));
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
