/*
 * Wraps DxLib start-up, the frame loop and shutdown. Initialize sets up a windowed 32-bit display
 * drawing to the back buffer, and Game drives a Looper until the window or the Looper stops it.
 */
using DxLibDLL;
namespace LivingWorldDX
{
    sealed class GameSystem
    {
        public bool Initialize()
        {
            DX.SetOutApplicationLogValidFlag(DX.FALSE);
            DX.SetAlwaysRunFlag(DX.TRUE);
            DX.SetFullScreenResolutionMode(DX.DX_FSRESOLUTIONMODE_NATIVE);
            DX.SetWindowText("LivingworldDX");
            DX.SetWindowStyleMode(2);
            DX.ChangeWindowMode(DX.TRUE);
            DX.SetGraphMode(Define.WIN_W, Define.WIN_H, 32);
            // DxLib takes the window and graphics settings above only when they are set before
            // DxLib_Init; a result of -1 means nothing may be drawn.
            if (DX.DxLib_Init() == -1)
                return false;
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
            return true;
        }
        public void Game()
        {
            Looper looper = new Looper();
            while (CheckLoop())
            {
                if (!looper.Loop())
                    return;
            }
        }
        public void Finalize_()
        {
            DX.DxLib_End();
        }
        private bool CheckLoop()
        {
            // Flips the finished frame, handles window messages and clears the back buffer; any
            // nonzero result, such as the window closing, ends the loop.
            return DX.ScreenFlip() == 0 &&
                DX.ProcessMessage() == 0 &&
                DX.ClearDrawScreen() == 0;
        }
        internal static (int left, int up, int right, int bottom) GetWindowEdge()
        {
            DX.GetWindowEdgeWidth(out int left, out int up, out int right, out int botton);
            return (left, up, right, botton);
        }
    }
}
