/*
 * Derives each cell's monthly air temperature from the previous month's surface temperature scaled
 * by AIR_ABSORB, adds a height term on land, and draws the result as coloured Celsius text. Run()
 * fills every month in one pass and Run(month) fills one wrapped month. Both only read
 * SurfaceTemperature, so it must already be computed for the month before.
 */
namespace LivingWorldDX {
static class TempMaker {

    internal static void Run() {
        for (var i = 0; i < Define.MONTHS; i++) {
            for (var j = 0; j < World.areas.GetLength(0); j++) {
                for (var k = 0; k < World.areas.GetLength(1); k++) {
                    // Air reads the previous month's surface value, so month 0 takes the entry
                    // that Month.Loop gives for -1.
                    World.areas[j, k].temperature[i] = World.areas[j, k].SurfaceTemperature[Month.Loop(i - 1)] * Define.AIR_ABSORB;
                    // Only heights of zero or more add HEIGHT_PER_TEMP per unit. Negative heights,
                    // which are shown elsewhere as depth, add nothing.
                    if (World.areas[j, k].height >= 0) {
                        World.areas[j, k].temperature[i] += World.areas[j, k].height * Define.HEIGHT_PER_TEMP;
                    }
                }
            }
        }
    }
    internal static void Run(int month) {
        month = Month.Loop(month);
        for (var i = 0; i < World.areas.GetLength(0); i++) {
            for (var j = 0; j < World.areas.GetLength(1); j++) {
                World.areas[i, j].temperature[month] = World.areas[i, j].SurfaceTemperature[Month.Loop(month - 1)] * Define.AIR_ABSORB;
                if (World.areas[i, j].height >= 0) {
                    World.areas[i, j].temperature[month] += World.areas[i, j].height * Define.HEIGHT_PER_TEMP;
                }
            }
        }
    }


    internal static void Draw(int x, int y, int month) {
        month = Month.Loop(month);
        // Bands are ten-kelvin steps from 243.15 K to 303.15 K (-30 °C to 30 °C), with each bound
        // inclusive. For example, 268.15 K fails the first three tests and is drawn White. The
        // text shows temperature minus ZERO_C.
        if (World.areas[x, y].temperature[month] <= 243.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Cyan), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 253.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Blue), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 263.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Navy), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 273.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.White), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 283.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Orange), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 293.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Yellow), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else if (World.areas[x, y].temperature[month] <= 303.15f) {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Green), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        } else {
            WorldDrawer.DrawStr(x, y, FCColor.GetColor(0, (int)Color.Red), (World.areas[x, y].temperature[month] - Define.ZERO_C).ToString());
        }
    }}
}
