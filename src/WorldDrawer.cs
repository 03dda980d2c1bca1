/*
 * Draws the world on the DxLib screen in cell units, turning each grid coordinate into pixels by
 * multiplying it by Define.AREA_DRAW_SIZE. Solid boxes, image tiles, dithered semi-transparent
 * overlays and text go through static methods. These methods share no state except the read-only
 * Bayer threshold table. When DxLib's DrawGraph returns -1, the image methods draw a black outline
 * of the cell instead, so a failed graphic still marks its place. Text is drawn one character per
 * cell so letters line up with the grid.
 */
using DxLibDLL;

namespace LivingWorldDX
{
    class WorldDrawer
    {
        /// <summary>
        /// Fills or outlines one cell: cell (3, 2) becomes the pixel box from (24, 16) to (32, 24).
        /// fillFlag goes to DX.DrawBox unchanged.
        /// </summary>
        internal static void Draw(int x, int y,uint Color,int fillFlag)
        {
            DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, x * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, Color, fillFlag);
        }

        /// <summary>
        /// Fakes transparency by ordered dithering: each of the cell's 64 pixels is drawn only
        /// where its Bayer threshold is at most alpha * 64. With alpha 0.5 the cut is 32, so
        /// thresholds 0 to 32 pass and 33 pixels are drawn. Alpha 0 still draws the one pixel whose
        /// threshold is 0, and alpha of 63/64 or more fills the cell.
        /// </summary>
        internal static void DrawAlpha(int x, int y, uint Color, float alpha, int move)
        {
            //simple alpha
            for (int i = 0; i < Define.AREA_DRAW_SIZE; i++)
            {
                for (int j = 0; j < Define.AREA_DRAW_SIZE; j++)
                {
                    // A move below 1 reads the table row by row; otherwise row and column swap,
                    // giving the transposed pattern for the same alpha.
                    if (move < 1)
                    {
                        // The modulo keeps the index inside the 64-entry table.
                        if (bayer[(i * Define.AREA_DRAW_SIZE+ j) % bayer.Length] <= alpha * 64)
                        {
                            DX.DrawPixel(x * Define.AREA_DRAW_SIZE + j, y * Define.AREA_DRAW_SIZE + i, Color);
                        }
                    }
                    else
                    {
                        if (bayer[(j * Define.AREA_DRAW_SIZE + i) % bayer.Length] <= alpha * 64)
                        {
                            DX.DrawPixel(x * Define.AREA_DRAW_SIZE + j, y * Define.AREA_DRAW_SIZE + i, Color);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand for the row-by-row pattern, move 0.
        /// </summary>
        internal static void DrawAlpha(int x, int y, uint Color, float alpha)
        {
            DrawAlpha(x, y, Color, alpha, 0);
        }



        /// <summary>
        /// Draws text centred on cell x over a filled black strip one cell tall. In shortMode, a
        /// string of 3 or more characters is cut to its first 2, so no more than 2 remain.
        /// </summary>
        internal static void DrawStr(int x, int y, uint Color, string str, bool shortMode)
        {
            if (shortMode)
            {
                if (!(str.Length < 3))
                    str = str.Substring(0, 2);
            }

            // The strip spans str.Length / 2 + 1 cells on each side of x; for two characters that
            // is 2 cells, pixels x*8 - 16 to x*8 + 16.
            DX.DrawBox(x * Define.AREA_DRAW_SIZE - (str.Length / 2 + 1) * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE,
               x * Define.AREA_DRAW_SIZE + (str.Length / 2 + 1) * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, DX.GetColor(0, 0, 0), 1);

            for (int i = 0; i < str.Length; i++)
            {
                // Each character gets its own cell, starting str.Length / 2 cells left of x; for
                // "ab" the letters land in cells x - 1 and x.
                DX.DrawString(x * Define.AREA_DRAW_SIZE - (str.Length / 2 - i) * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE,
                    str.Substring(i, 1), Color);
            }

        }

        internal static void DrawStr(int x, int y, uint Color, string str)
        {
            DrawStr(x, y, Color, str, true);
        }

        /// <summary>
        /// Draws an image at the cell with DrawGraph's transparency flag at 0; on a -1 return it
        /// outlines the cell in black instead.
        /// </summary>
        internal static void DrawBG(int x, int y, int GHandle)
        {
            if (DX.DrawGraph(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, GHandle, 0) == -1)
            {
                DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, x * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, DX.GetColor(0, 0, 0), 0);
            }

        }

        /// <summary>
        /// Same as DrawBG, but passes 1 as the transparency flag.
        /// </summary>
        internal static void DrawChara(int x, int y, int GHandle)
        {
            if (DX.DrawGraph(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, GHandle, 1) == -1)
            {
                DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, x * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, DX.GetColor(0, 0, 0), 0);
            }

        }

        /// <summary>
        /// Image overload of Draw, with the same body as DrawBG.
        /// </summary>
        internal static void Draw(int x, int y, int GHandle)
        {
            if (DX.DrawGraph(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, GHandle,0) == -1)
            {
                DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE, x * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE + Define.AREA_DRAW_SIZE, DX.GetColor(0, 0, 0), 0);
            }

        }

        /// <summary>
        /// Treats (x, y) as the lower-right cell of a block xSize by ySize cells, so the image's
        /// top-left sits xSize - 1 cells left and ySize - 1 cells up. With x 10 and xSize 3 it
        /// starts at cell 8, and the fallback outline ends at pixel 88, covering cells 8 to 10.
        /// </summary>
        internal static void DrawBigBG(int x, int y, int GHandle,int xSize,int ySize)
        {
            if (DX.DrawGraph((x - xSize + 1) * Define.AREA_DRAW_SIZE , 
                (y - ySize + 1) * Define.AREA_DRAW_SIZE , 
                GHandle, 0) == -1)
            {
                DX.DrawBox((x - xSize + 1) * Define.AREA_DRAW_SIZE , 
                    (y - ySize + 1) * Define.AREA_DRAW_SIZE , 
                    (x + 1) * Define.AREA_DRAW_SIZE , 
                    (y + 1) * Define.AREA_DRAW_SIZE , 
                    DX.GetColor(0, 0, 0), 0);
            }

        }

        /// <summary>
        /// Shows a progress message centred on pixel x 256, half of WIN_W, over a black box from y
        /// 248 to 272, with the text at y 256.
        /// </summary>
        internal static void ProgDraw(string str)
        {
            uint color = DX.GetColor(255, 255, 255);

            DX.DrawBox(256 - (str.Length / 2 + 1) * Define.AREA_DRAW_SIZE, 248,
               256 + (str.Length / 2 + 2) * Define.AREA_DRAW_SIZE, 248 + (Define.AREA_DRAW_SIZE + 16), DX.GetColor(0, 0, 0), 1);

            for (int i = 0; i < str.Length; i++)
                DX.DrawString(256 - (str.Length / 2 - i) * Define.AREA_DRAW_SIZE, 248 + Define.AREA_DRAW_SIZE,
                    str.Substring(i, 1), color);

        }

        /// <summary>
        /// Draws a framed text box at cell (x, y): a filled black rectangle, then a white outline
        /// on the same bounds, sized to the longest line plus a one-cell margin on every side. Two
        /// lines with the longest 5 characters give a box 7 by 4 cells; an empty array still gives
        /// a 2 by 2 box.
        /// </summary>
        internal static void DrawWindow(int x, int y,string[] str)
        {
            int strNum = str.Length;
            int strMax = 0;
            for(int i = 0; i  < strNum; i++)
            {
                if (str[i].Length > strMax)
                    strMax = str[i].Length;
            }
            uint color = DX.GetColor(255, 255, 255);
            DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE,
               (strMax + 2 + x) * Define.AREA_DRAW_SIZE, (strNum + 2 + y)* Define.AREA_DRAW_SIZE, DX.GetColor(0, 0, 0), 1);
            DX.DrawBox(x * Define.AREA_DRAW_SIZE, y * Define.AREA_DRAW_SIZE,
               (strMax + 2 + x) * Define.AREA_DRAW_SIZE, (strNum + 2 + y) * Define.AREA_DRAW_SIZE, DX.GetColor(255, 255, 255), 0);
            // Line i, character j goes to cell (x + 1 + j, y + 1 + i), just inside the margin.
            for (int i = 0; i < strNum; i++)
            {
                for (int j = 0; j < str[i].Length; j++)
                    DX.DrawString((x+1 + j) * Define.AREA_DRAW_SIZE, (y+1 + i) * Define.AREA_DRAW_SIZE,
                        str[i].Substring(j, 1), color);
            }
        }


        /// <summary>
        /// An 8 by 8 grid of ordered-dither thresholds from 0 to 63, indexed row by row or
        /// transposed by DrawAlpha.
        /// </summary>
        private static int[] bayer = {
      0, 48, 12, 60,  3, 51, 15, 63,
     32, 16, 44, 28, 35, 19, 47, 31,
      8, 56,  4, 52, 11, 59,  7, 55,
     40, 24, 36, 20, 43, 27, 39, 23,
      2, 50, 14, 62,  1, 49, 13, 61,
     34, 18, 46, 30, 33, 17, 45, 29,
     10, 58,  6, 54,  9, 57,  5, 53,
     42, 26, 38, 22, 41, 25, 37, 21
      };
    }
}
