/*
 * Computes each cell's monthly surface temperature from its sun culmination altitude and a
 * per-cell heat absorption factor, and marks ice. For every month and cell, SetSurfaceAbsorb must
 * run before SetGroundTemp, because the absorb factor is picked from the previous month's surface
 * temperature and then multiplies this month's solar heating. SurfaceAbsorb is a single value per
 * area, not per month, so after a run it holds what the last processed month set, and that is what
 * Draw reads.
 */
using System;
namespace LivingWorldDX {
static class SurfaceTempMaker {

    internal static void Run() {
        for (var i = 0; i < Define.MONTHS; i++) {
            for (var j = 0; j < World.areas.GetLength(0); j++) {
                for (var k = 0; k < World.areas.GetLength(1); k++) {
                    SetSurfaceAbsorb(j, k, i);
                    SetGroundTemp(j, k, i);
                }
            }
        }
    }
    internal static void Run(int month) {
        month = Month.Loop(month);
        for (var i = 0; i < World.areas.GetLength(0); i++) {
            for (var j = 0; j < World.areas.GetLength(1); j++) {
                SetSurfaceAbsorb(i, j, month);
                SetGroundTemp(i, j, month);
            }
        }
    }
    internal static void SetSurfaceAbsorb(int x, int y, int month) {
        // Looks back one month, wrapped by Month.Loop, so ice from last month lowers this month's
        // heating. Sea counts as ice at SEA_FREEZING_TEMP or below, land at ZERO_C or below.
        month = Month.Loop(month - 1);
        if (World.areas[x, y].isSea) {
            if (World.areas[x, y].SurfaceTemperature[month] <= Define.SEA_FREEZING_TEMP)
                World.areas[x, y].SurfaceAbsorb = Define.ICE_HEAT_ABSORB;
            else
                World.areas[x, y].SurfaceAbsorb = Define.SEA_HEAT_ABSORB;
        } else {
            if (World.areas[x, y].SurfaceTemperature[month] <= Define.ZERO_C)
                World.areas[x, y].SurfaceAbsorb = Define.ICE_HEAT_ABSORB;
            else
                World.areas[x, y].SurfaceAbsorb = Define.GROUND_HEAT_ABSORB;
        }
    }
    internal static void SetGroundTemp(int x, int y, int month) {
        month = Month.Loop(month);
        // Heating is sin(normalized altitude × π / 2) × SOLAR_LAY × absorb + EARTH_HEAT. Sea reads
        // the altitude from two months back and land from one month back, so sea temperature lags
        // the sun by a further month.
        if (World.areas[x, y].isSea)
            World.areas[x, y].SurfaceTemperature[month] = (float)Math.Sin((DramaticAngle.Normalize(World.areas[x, y].culminationAltitude[Month.Loop(month - 2)]) * Math.PI) / 2) * Define.SOLAR_LAY * World.areas[x, y].SurfaceAbsorb + Define.EARTH_HEAT;
        else
            World.areas[x, y].SurfaceTemperature[month] = (float)Math.Sin((DramaticAngle.Normalize(World.areas[x, y].culminationAltitude[Month.Loop(month - 1)]) * Math.PI) / 2) * Define.SOLAR_LAY * World.areas[x, y].SurfaceAbsorb + Define.EARTH_HEAT;

        // Sea is clamped so it never drops below SEA_FREEZING_TEMP; land has no such floor.
        if (World.areas[x, y].SurfaceTemperature[month] <= Define.SEA_FREEZING_TEMP && World.areas[x, y].isSea)
            World.areas[x, y].SurfaceTemperature[month] = Define.SEA_FREEZING_TEMP;
    }

    internal static void Draw(int x, int y, int month) {
        month = Month.Loop(month);
        // The exact float compare matches because the field is set to the same constant above.
        if (World.areas[x, y].SurfaceAbsorb == Define.ICE_HEAT_ABSORB) {
            WorldDrawer.Draw(x, y, new ColorList().ICE_COLOR, 1);
        }
    }
}
}
