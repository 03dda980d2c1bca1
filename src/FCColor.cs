/*
 * Maps a brightness level and a hue index to a DxLib color value using four fixed tables of RGB
 * triples. The two-argument overload chooses a table by bright and returns the entry for hue. The
 * one-argument overload splits a single number into those two parts. ColorList builds its named
 * colors from these calls.
 */
using DxLibDLL;

namespace LivingWorldDX
{
    static class FCColor
    {
        /// <summary>
        /// bright values 0, 1 and 2 each select their own table. Any other value, including 3,
        /// negatives or anything larger, falls through to the last table. Within a table, a hue
        /// outside its listed cases returns black.
        /// </summary>
        internal static uint GetColor(int bright, int hue)
        {
            if (bright == 0)
            {
                // Hues 0 to 12 are listed here but 13 is not, so bright 0 with hue 13 gives black.
                switch (hue)
                {
                    case 0:
                        return DX.GetColor(117, 117, 117);
                    case 1:
                        return DX.GetColor(39, 27, 143);
                    case 2:
                        return DX.GetColor(0, 0, 171);
                    case 3:
                        return DX.GetColor(71, 0, 159);
                    case 4:
                        return DX.GetColor(143, 0, 119);
                    case 5:
                        return DX.GetColor(171, 0, 19);
                    case 6:
                        return DX.GetColor(167, 0, 0);
                    case 7:
                        return DX.GetColor(127, 11, 0);
                    case 8:
                        return DX.GetColor(67, 47, 0);
                    case 9:
                        return DX.GetColor(0, 71, 0);
                    case 10:
                        return DX.GetColor(0, 81, 0);
                    case 11:
                        return DX.GetColor(0, 63, 23);
                    case 12:
                        return DX.GetColor(27, 63, 95);
                    default:
                        return DX.GetColor(0, 0, 0);
                }
            }
            if (bright == 1)
            {
                // Same hue range as bright 0, 0 to 12, with black for anything else.
                switch (hue)
                {
                    case 0:
                        return DX.GetColor(188, 188, 188);
                    case 1:
                        return DX.GetColor(0, 115, 239);
                    case 2:
                        return DX.GetColor(35, 59, 239);
                    case 3:
                        return DX.GetColor(131, 0, 243);
                    case 4:
                        return DX.GetColor(191, 0, 191);
                    case 5:
                        return DX.GetColor(231, 0, 91);
                    case 6:
                        return DX.GetColor(219, 43, 0);
                    case 7:
                        return DX.GetColor(203, 79, 15);
                    case 8:
                        return DX.GetColor(139, 115, 0);
                    case 9:
                        return DX.GetColor(0, 151, 0);
                    case 10:
                        return DX.GetColor(0, 171, 0);
                    case 11:
                        return DX.GetColor(0, 147, 59);
                    case 12:
                        return DX.GetColor(0, 131, 139);
                    default:
                        return DX.GetColor(0, 0, 0);
                }
            }
            if (bright == 2)
            {
                // Unlike the first two tables, this one and the last also list hue 13.
                switch (hue)
                {
                    case 0:
                        return DX.GetColor(255, 255, 255);
                    case 1:
                        return DX.GetColor(63, 191, 255);
                    case 2:
                        return DX.GetColor(95, 115, 255);
                    case 3:
                        return DX.GetColor(167, 139, 253);
                    case 4:
                        return DX.GetColor(247, 123, 255);
                    case 5:
                        return DX.GetColor(255, 119, 183);
                    case 6:
                        return DX.GetColor(255, 119, 99);
                    case 7:
                        return DX.GetColor(255, 155, 59);
                    case 8:
                        return DX.GetColor(243, 191, 63);
                    case 9:
                        return DX.GetColor(131, 211, 19);
                    case 10:
                        return DX.GetColor(79, 223, 75);
                    case 11:
                        return DX.GetColor(88, 248, 152);
                    case 12:
                        return DX.GetColor(0, 235, 219);
                    case 13:
                        return DX.GetColor(117, 117, 117);
                    default:
                        return DX.GetColor(0, 0, 0);
                }
            }
            // Reached for every bright value other than 0, 1 or 2.
            switch (hue)
            {
                case 0:
                    return DX.GetColor(255, 255, 255);
                case 1:
                    return DX.GetColor(171, 231, 255);
                case 2:
                    return DX.GetColor(199, 215, 255);
                case 3:
                    return DX.GetColor(215, 203, 253);
                case 4:
                    return DX.GetColor(255, 199, 255);
                case 5:
                    return DX.GetColor(255, 199, 219);
                case 6:
                    return DX.GetColor(255, 191, 179);
                case 7:
                    return DX.GetColor(255, 219, 171);
                case 8:
                    return DX.GetColor(255, 231, 163);
                case 9:
                    return DX.GetColor(227, 255, 163);
                case 10:
                    return DX.GetColor(171, 243, 191);
                case 11:
                    return DX.GetColor(179, 255, 207);
                case 12:
                    return DX.GetColor(159, 255, 243);
                case 13:
                    return DX.GetColor(188, 188, 188);
                default:
                    return DX.GetColor(0, 0, 0);
            }
        }
        /// <summary>
        /// Splits num into bright = num / 13 and hue = num % 13. For example, 27 gives bright 2 and
        /// hue 1, and 40 gives bright 3 (the last table) and hue 1. The remainder never reaches 13,
        /// so the hue 13 entries are reachable only through the two-argument overload. Because C#
        /// truncates integer division, a negative num such as -1 gives bright 0 and hue -1, which
        /// returns black.
        /// </summary>
        internal static uint GetColor(int num)
        {
            return GetColor(num / 13, num % 13);
        }
    }
}
