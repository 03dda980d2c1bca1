/*
 * Builds a pressure field and three wind components per cell for one month, then lets the wind
 * carry temperature between neighbouring cells. Run copies temperature[month] into atmosphere,
 * smooths it over each cell and its four neighbours, adds random noise, derives winds from
 * pressure differences across each cell, and finally runs WINDEFFECT passes that overwrite
 * temperature[month]. All neighbour lookups go through Vector, so they wrap across the world
 * edges.
 */
using System;
using System.Linq;
namespace LivingWorldDX {
static class WindMaker {
    internal static void Run(int month) {
        for (var i = 0; i < World.areas.GetLength(0); i++) {
            for (var j = 0; j < World.areas.GetLength(1); j++) {
                setAtmosphere(i, j, month);
            }
        }
        // Smoothed values go into a separate buffer, so each average reads the unsmoothed field
        // rather than neighbours already updated in this pass.
        var atmosphere = new float[World.areas.GetLength(0), World.areas.GetLength(1)];
        for (var j = 0; j < World.areas.GetLength(1); j++) {
            for (int i = 0; i < World.areas.GetLength(0); i++) {
                atmosphere[i, j] = Average(i, j);
            }
        }
        var r = new System.Random();
        for (var j = 0; j < World.areas.GetLength(1); j++) {
            for (int i = 0; i < World.areas.GetLength(0); i++) {
                World.areas[i, j].atmosphere = atmosphere[i, j];
                // Random.Next(255) returns 0 to 254, so each cell gains between 0 and about 0.996.
                // A new Random is created on each call.
                World.areas[i, j].atmosphere += (r.Next(255) / 255f);
            }
        }
        for (var j = 0; j < World.areas.GetLength(1); j++) {
            for (var i = 0; i < World.areas.GetLength(0); i++) {
                setWind(j, i, month);
            }
        }
        // Each pass computes all new temperatures from the previous pass before writing any back,
        // so the result does not depend on loop order.
        for (var time = 0; time < Define.WINDEFFECT; time++) {
            var temperature = new float[World.areas.GetLength(0), World.areas.GetLength(1)];
            for (var j = 0; j < World.areas.GetLength(1); j++) {
                for (int i = 0; i < World.areas.GetLength(0); i++) {
                    temperature[i, j] = WindEffect(i, j, month);
                }
            }

            for (var j = 0; j < World.areas.GetLength(1); j++) {
                for (int i = 0; i < World.areas.GetLength(0); i++) {
                    World.areas[i, j].temperature[month] = temperature[i, j];
                }
            }

        }
    }
    /// <summary>
    /// Weighted mean of the cell's own temperature (weight 1) and, for each wind component, the
    /// neighbour selected by that component's sign, weighted by its magnitude. Example: own 280,
    /// EastWind 1 with an east neighbour at 290, UpWind and LeftWind 0 gives (280 + 290) / 2 = 285.
    /// The divisor is at least 1.
    /// </summary>
    private static float WindEffect(int i, int j, int month) {
        var output = World.areas[i, j].temperature[month];
        var amount = 1f;
        // A non-negative EastWind pulls from the east cell and a negative one from the west cell;
        // a zero component adds a zero weight.
        if (World.areas[i, j].EastWind >= 0) {
            var target = new Vector(i, j) + new Vector(Compass.East);
            output += (World.areas[i, j].EastWind * World.areas[target.X, target.Y].temperature[month]);
            amount += World.areas[i, j].EastWind;
        } else {
            var target = new Vector(i, j) + new Vector(Compass.West);
            output += (-World.areas[i, j].EastWind * World.areas[target.X, target.Y].temperature[month]);
            amount += -World.areas[i, j].EastWind;
        }
        if (World.areas[i, j].UpWind >= 0) {
            var target = new Vector(i, j - 1);
            output += (World.areas[i, j].UpWind * World.areas[target.X, target.Y].temperature[month]);
            amount += World.areas[i, j].UpWind;
        } else {
            var target = new Vector(i, j + 1);
            output += (-World.areas[i, j].UpWind * World.areas[target.X, target.Y].temperature[month]);
            amount += -World.areas[i, j].UpWind;
        }
        if (World.areas[i, j].LeftWind >= 0) {
            var target = new Vector(i - 1, j);
            output += (World.areas[i, j].LeftWind * World.areas[target.X, target.Y].temperature[month]);
            amount += World.areas[i, j].LeftWind;
        } else {
            var target = new Vector(i + 1, j);
            output += (-World.areas[i, j].LeftWind * World.areas[target.X, target.Y].temperature[month]);
            amount += -World.areas[i, j].LeftWind;
        }
        output = output / amount;
        return (output);
    }
    /// <summary>
    /// Mean of the atmosphere of the cell and its four neighbours, each truncated to an integer
    /// first. For 280, 281, 279, 282 and 283.7 it gives 1405 / 5 = 281.
    /// </summary>
    private static float Average(int j, int i) {
        var temp = new float[5];
        var target = new Vector(j, i) + new Vector(Angle.Up);
        temp[0] = (int)World.areas[target.X, target.Y].atmosphere;
        target = new Vector(j, i) + new Vector(Angle.Right);
        temp[1] = (int)World.areas[target.X, target.Y].atmosphere;
        target = new Vector(j, i) + new Vector(Angle.Left);
        temp[2] = (int)World.areas[target.X, target.Y].atmosphere;
        target = new Vector(j, i) + new Vector(Angle.Down);
        temp[3] = (int)World.areas[target.X, target.Y].atmosphere;
        temp[4] = (int)World.areas[j, i].atmosphere;
        return temp.Average();
    }
    private static void setAtmosphere(int i, int j, int month) {
        World.areas[i, j].atmosphere = World.areas[i, j].temperature[month];
    }
    /// <summary>
    /// Each component is the pressure difference between two opposite neighbours divided by
    /// AREA_LENGTH, plus a bias. EastWind adds cos(culmination × 1.6π) × GENERAL_WIND_POWER, and
    /// UpWind and LeftWind add the cell's UpTilt and LeftTilt. Higher pressure on the east, upper
    /// or left side gives a positive component, which WindEffect then draws from that same side.
    /// </summary>
    private static void setWind(int i, int j, int month) {
        float culmination = World.areas[i, j].culminationAltitude[Month.Loop(month)];
        var eastPos = new Vector(i, j) + new Vector(Compass.East);
        var westPos = new Vector(i, j) + new Vector(Compass.West);
        var upPos = new Vector(i, j - 1);
        var downPos = new Vector(i, j + 1);
        var leftPos = new Vector(i - 1, j);
        var rightPos = new Vector(i + 1, j);
        World.areas[i, j].EastWind = (World.areas[eastPos.X, eastPos.Y].atmosphere - World.areas[westPos.X, westPos.Y].atmosphere) / Define.AREA_LENGTH + (float)Math.Cos(culmination * Math.PI / 2 * 4 * 0.8) * Define.GENERAL_WIND_POWER;
        World.areas[i, j].UpWind = (World.areas[upPos.X, upPos.Y].atmosphere - World.areas[downPos.X, downPos.Y].atmosphere) / Define.AREA_LENGTH + World.areas[i, j].UpTilt;
        World.areas[i, j].LeftWind = (World.areas[leftPos.X, leftPos.Y].atmosphere - World.areas[rightPos.X, rightPos.Y].atmosphere) / Define.AREA_LENGTH + World.areas[i, j].LeftTilt;
    }
}
}
