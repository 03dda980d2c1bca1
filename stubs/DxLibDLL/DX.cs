// Stand-in for DX Library (DxLibDLL.DX), the Windows-only native renderer and input library that
// LivingWorldDX is written on. It is not rebuilt: it holds only the members LivingWorldDX calls,
// each mapped plainly onto System.Drawing (screens and graphs are bitmaps) and
// System.Windows.Forms (the window, its messages and its key events).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DxLibDLL
{
    public static class DX
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_FSRESOLUTIONMODE_NATIVE = 1;

        public const int KEY_INPUT_ESCAPE = 0x01;
        public const int KEY_INPUT_RETURN = 0x1C;
        public const int KEY_INPUT_UP = 0xC8;
        public const int KEY_INPUT_LEFT = 0xCB;
        public const int KEY_INPUT_RIGHT = 0xCD;
        public const int KEY_INPUT_DOWN = 0xD0;

        /// <summary>1 while a key is held, by key code; the window's key events fill it.</summary>
        public static readonly byte[] KeyState = new byte[256];

        static string title = "";
        static int width = 640, height = 480, windowMode = FALSE, fontSize = 16;
        static Font font;
        static Form window;
        static bool closed;
        static Bitmap back;
        static readonly Dictionary<int, Bitmap> graphs = new Dictionary<int, Bitmap>();
        static int nextHandle = 1;
        static Bitmap target;
        static Graphics drawing;
        static readonly Stopwatch frame = Stopwatch.StartNew();

        /// <summary>
        /// These four do nothing in this stub and return 0; in DX Library they turn off the log
        /// file, keep the program running while its window is inactive, and set the full-screen
        /// resolution mode and the window style.
        /// </summary>
        public static int SetOutApplicationLogValidFlag(int flag) => 0;
        public static int SetAlwaysRunFlag(int flag) => 0;
        public static int SetFullScreenResolutionMode(int mode) => 0;
        public static int SetWindowStyleMode(int mode) => 0;
        public static int SetWindowText(string text) { title = text; return 0; }
        public static int ChangeWindowMode(int flag) { windowMode = flag; return 0; }
        /// <summary>
        /// colorBitDepth is ignored in this stub, while DX Library sets the screen's colour depth
        /// from it.
        /// </summary>
        public static int SetGraphMode(int x, int y, int colorBitDepth) { width = x; height = y; return 0; }

        public static int DxLib_Init()
        {
            try
            {
                window = new Form { Text = title, ClientSize = new Size(width, height), FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false };
                if (windowMode == FALSE)
                {
                    window.FormBorderStyle = FormBorderStyle.None;
                    window.WindowState = FormWindowState.Maximized;
                }
                window.KeyDown += (s, e) => SetKey(e.KeyCode, 1);
                window.KeyUp += (s, e) => SetKey(e.KeyCode, 0);
                window.FormClosed += (s, e) => closed = true;
                window.Show();
                window.Activate();
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int DxLib_End()
        {
            if (window != null && !window.IsDisposed)
                window.Close();
            return 0;
        }

        static void SetKey(Keys key, byte state)
        {
            // Only these six keys reach KeyState in this stub; DX Library reports the state of
            // every key on the keyboard.
            switch (key)
            {
                case Keys.Escape: KeyState[KEY_INPUT_ESCAPE] = state; break;
                case Keys.Return: KeyState[KEY_INPUT_RETURN] = state; break;
                case Keys.Up: KeyState[KEY_INPUT_UP] = state; break;
                case Keys.Down: KeyState[KEY_INPUT_DOWN] = state; break;
                case Keys.Left: KeyState[KEY_INPUT_LEFT] = state; break;
                case Keys.Right: KeyState[KEY_INPUT_RIGHT] = state; break;
            }
        }

        public static int ProcessMessage()
        {
            Application.DoEvents();
            return closed ? -1 : 0;
        }

        /// <summary>Shows the back screen in the window, then waits out the rest of a 1/60 s frame.</summary>
        public static int ScreenFlip()
        {
            if (window != null && !closed && back != null)
            {
                drawing?.Flush();
                using (var g = window.CreateGraphics())
                    g.DrawImage(back, new Rectangle(0, 0, back.Width, back.Height));
            }
            // This stub paces frames by sleeping out about 16 ms, where DX Library's ScreenFlip
            // waits for the display's vertical sync by default.
            var rest = 1000 / 60 - (int)frame.ElapsedMilliseconds;
            if (rest > 0)
                Thread.Sleep(rest);
            frame.Restart();
            return 0;
        }

        public static int GetWindowEdgeWidth(out int left, out int top, out int right, out int bottom)
        {
            left = top = right = bottom = 0;
            if (window == null || closed)
                return -1;
            var client = window.PointToScreen(Point.Empty);
            left = client.X - window.Left;
            top = client.Y - window.Top;
            right = window.Width - window.ClientSize.Width - left;
            bottom = window.Height - window.ClientSize.Height - top;
            return 0;
        }

        static int Add(Bitmap bitmap)
        {
            graphs[nextHandle] = bitmap;
            return nextHandle++;
        }

        public static int MakeScreen(int sizeX, int sizeY, int useAlphaChannel)
        {
            return Add(new Bitmap(sizeX, sizeY, useAlphaChannel == TRUE ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : System.Drawing.Imaging.PixelFormat.Format32bppRgb));
        }

        static Bitmap Load(string fileName)
        {
            try
            {
                using (var file = new Bitmap(fileName.Replace('\\', Path.DirectorySeparatorChar)))
                    return new Bitmap(file);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static int LoadGraph(string fileName)
        {
            var bitmap = Load(fileName);
            return bitmap == null ? -1 : Add(bitmap);
        }

        /// <summary>Splits the bitmap into allNum pieces, left to right and then down.</summary>
        public static int LoadDivGraph(string fileName, int allNum, int xNum, int yNum, int xSize, int ySize, int[] handleBuf)
        {
            var bitmap = Load(fileName);
            if (bitmap == null || bitmap.Width < xNum * xSize || bitmap.Height < yNum * ySize)
                return -1;
            for (int i = 0; i < allNum; i++)
                handleBuf[i] = Add(bitmap.Clone(new Rectangle(i % xNum * xSize, i / xNum * ySize, xSize, ySize), bitmap.PixelFormat));
            bitmap.Dispose();
            return 0;
        }

        public static int SetDrawScreen(int drawScreen)
        {
            Bitmap screen;
            if (drawScreen == DX_SCREEN_BACK)
                screen = back ?? (back = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb));
            else if (!graphs.TryGetValue(drawScreen, out screen))
                return -1;
            drawing?.Dispose();
            target = screen;
            drawing = Graphics.FromImage(screen);
            return 0;
        }

        static Graphics Drawing()
        {
            if (drawing == null)
                SetDrawScreen(DX_SCREEN_BACK);
            return drawing;
        }

        public static int ClearDrawScreen()
        {
            var g = Drawing();
            g.Clear(Image.IsAlphaPixelFormat(target.PixelFormat) ? System.Drawing.Color.Transparent : System.Drawing.Color.Black);
            return 0;
        }

        public static uint GetColor(int red, int green, int blue)
        {
            return (uint)((red & 0xFF) << 16 | (green & 0xFF) << 8 | (blue & 0xFF));
        }

        static System.Drawing.Color ToColor(uint color)
        {
            return System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb((int)color));
        }

        /// <summary>x2 and y2 are exclusive, filled or as an outline.</summary>
        public static int DrawBox(int x1, int y1, int x2, int y2, uint color, int fillFlag)
        {
            var g = Drawing();
            g.CompositingMode = CompositingMode.SourceCopy;
            if (fillFlag == TRUE)
                using (var brush = new SolidBrush(ToColor(color)))
                    g.FillRectangle(brush, x1, y1, x2 - x1, y2 - y1);
            else
                using (var pen = new Pen(ToColor(color)))
                    g.DrawRectangle(pen, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
            return 0;
        }

        public static int DrawPixel(int x, int y, uint color)
        {
            Drawing();
            if (x < 0 || y < 0 || x >= target.Width || y >= target.Height)
                return -1;
            target.SetPixel(x, y, ToColor(color));
            return 0;
        }

        public static int SetFontSize(int size)
        {
            fontSize = size;
            return 0;
        }

        public static int DrawString(int x, int y, string str, uint color)
        {
            var g = Drawing();
            g.CompositingMode = CompositingMode.SourceOver;
            if (font == null || font.Size != fontSize)
                font = new Font(FontFamily.GenericSansSerif, fontSize, GraphicsUnit.Pixel);
            using (var brush = new SolidBrush(ToColor(color)))
                g.DrawString(str, font, brush, x, y, StringFormat.GenericTypographic);
            return 0;
        }

        /// <summary>With transFlag the graph is blended over the screen, keeping its transparency; else it is copied.</summary>
        public static int DrawGraph(int x, int y, int grHandle, int transFlag)
        {
            if (!graphs.TryGetValue(grHandle, out var graph))
                return -1;
            var g = Drawing();
            var place = new Rectangle(x, y, graph.Width, graph.Height);
            g.CompositingMode = transFlag == TRUE ? CompositingMode.SourceOver : CompositingMode.SourceCopy;
            // The clip keeps a copy from clearing the screen outside the graph.
            g.SetClip(place);
            g.DrawImage(graph, place);
            g.ResetClip();
            return 0;
        }

        public static int CheckHitKey(int keyCode)
        {
            return KeyState[keyCode] != 0 ? 1 : 0;
        }

        public static int GetHitKeyStateAll(byte[] keyStateBuf)
        {
            Array.Copy(KeyState, keyStateBuf, KeyState.Length);
            return 0;
        }
    }
}
