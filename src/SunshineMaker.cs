/*
 * Precomputes, for each of 12 months, every cell's culmination altitude from latitude, a seasonal
 * offset and, on land, the cell's north tilt, with daylight fixed at 0.5. Run reads NorthTilt,
 * which HeightMaker's Tilt sets. Draw shades a cell by the normalized altitude of the given month.
 */
using System;
namespace LivingWorldDX
{
    static class SunshineMaker
    {
        #region Const
        const int MAX_MONTH = 12;
        #endregion
        internal static void Run()
        {
            // The seasonal offset is -AXIAL_TILT·cos(2π·month/12). It is -AXIAL_TILT in month 0,
            // +AXIAL_TILT in month 6, and about 0 in months 3 and 9.
            for (int month = 0; month < MAX_MONTH; month++)
            {
                //ここから季節によるオフセット
                float h = (float)(Define.AXIAL_TILT * -Math.Cos((month / (double)MAX_MONTH) * 2 * Math.PI));
                // Fixed at Define's world size, not taken from the map array.
                for (int i = 0; i < Define.WORLD_SIZE_Y; i++)
                {
                    for (int j = 0; j < Define.WORLD_SIZE_X; j++)
                    {
                        //nはoffsetのこと
                        float n = 1 - World.areas[j, i].latitude + h;
                        #region 水底からは見えないから出力しないで配列を初期化
                        // Land adds atan(NorthTilt)/2π; a NorthTilt of 0.05 adds about
                        // 0.0500/6.283 ≈ 0.008.
                        if (World.areas[j, i].height >= 0)
                            World.areas[j, i].culminationAltitude[month] = (float)(n + (Math.Atan(World.areas[j, i].NorthTilt) / 2 / Math.PI));
                        else
                            World.areas[j, i].culminationAltitude[month] = n;
                        #endregion
                        World.areas[j, i].daylightTime[month] = 0.5f;
                    }
                }
            }
        }
        internal static void Draw(int x, int y, int i, int j, int month)
        {
            Vector area = new Vector(x, y);
            month = Month.Loop(month);
            float alpha = DramaticAngle.Normalize(World.areas[area.X, area.Y].culminationAltitude[month]);
            WorldDrawer.DrawAlpha(i, j, FCColor.GetColor(4, 16), alpha);
        }
    }
}
