/*
 * Each Loop call runs one frame and returns false while Escape is held. It updates the game, draws
 * the world into a 1024 by 1024 offscreen image and the overlays into a screen-sized one, then
 * composites both so the cursor sits at the screen centre.
 */
using DxLibDLL;
namespace LivingWorldDX
{
    sealed class Looper
    {
        int flame = 0;
        Game game = new Game();
        System.TimeSpan drawTime = new System.TimeSpan(0);
        int ScreenHandle = DX.MakeScreen(Define.WIN_W, Define.WIN_H, 1);
        int WorldHandle = DX.MakeScreen(1024, 1024, 1);
        public bool Loop()
        {
            ++flame;
            if (DX.CheckHitKey(DX.KEY_INPUT_ESCAPE) == 1)
                return false;

            game.Update();

            // Top-left cell in view is the cursor minus half the screen measured in cells. A
            // cursor at X 50 with a half-width of 20 cells gives 30.
            Vector GameStart = new Vector(game.Cursor.X - (Define.WIN_W / 2 / Define.AREA_DRAW_SIZE), game.Cursor.Y - (Define.WIN_H / 2 / Define.AREA_DRAW_SIZE));

            game.DrawBG(GameStart, WorldHandle);
            game.DrawOverLap(GameStart, ScreenHandle);
            game.DrawChara(GameStart, ScreenHandle);

            DX.SetDrawScreen(DX.DX_SCREEN_BACK);

            DX.DrawGraph(-(GameStart.X * Define.AREA_DRAW_SIZE), -(GameStart.Y * Define.AREA_DRAW_SIZE), WorldHandle, 1);
            DX.DrawGraph(0, 0, ScreenHandle, 1);
            game.Draw();
            return true;
        }
    }
}
