/*
 * Runs the top-level loop for a generated world. Each Update counts how many frames every key has
 * been held, moves the cursor with the arrow keys, and steps a small state machine. In that
 * machine, Start replaces the world and moves to WorldMaking. WorldMaking calls World.Update every
 * frame until it returns true, and WorldMakeFinish then leaves the finished world alone. The Draw
 * methods first point DxLib at a target screen and then hand the view's start and end cells to
 * that World.
 */
using DxLibDLL;
using static LivingWorldDX.Macro;

namespace LivingWorldDX
{
    class Game
    {
        World world;

        GameState state;

        internal Vector Cursor = new Vector();

        /// <summary>
        /// Consecutive frames each key has been held, indexed by DxLib key code; a key that is up
        /// resets to 0, so a count of 1 marks the first frame of a press.
        /// </summary>
        int[] updateKey = new int[256];
        byte[] anyKey = new byte[256];
        internal Game()
        {
            world = new World();
            // The first Update still goes through Start and builds a new World, so this one only
            // gives Draw an object before that first frame.
            state = GameState.Start;

            DX.SetFontSize(8);
        }

        internal void Update()
        {
            DX.GetHitKeyStateAll(anyKey);
            for (int i = 0; i < 256; ++i)
            {
                if (anyKey[i] != 0)
                {
                    updateKey[i]++;
                }
                else
                {
                    updateKey[i] = 0;
                }
            }

            // Arrow keys move the cursor one step on every frame they are held, unlike Return,
            // which acts only on the frame its count is 1.
            if (DX.CheckHitKey(DX.KEY_INPUT_UP) == 1)
            {
                Cursor += Vector.Up;
            }
            if (DX.CheckHitKey(DX.KEY_INPUT_DOWN) == 1)
            {
                Cursor += Vector.Down;
            }
            if (DX.CheckHitKey(DX.KEY_INPUT_LEFT) == 1)
            {
                Cursor += Vector.Left;
            }
            if (DX.CheckHitKey(DX.KEY_INPUT_RIGHT) == 1)
            {
                Cursor += Vector.Right;
            }


            //リターンキーで再生成
            if (updateKey[DX.KEY_INPUT_RETURN] == 1)
            {
                state = GameState.Start;
            }

            switch (state)
            {
                // Return sets Start before the switch, so the replacement World is made in the
                // same frame the key goes down.
                case GameState.Start:
                    world = new World();
                    state = GameState.WorldMaking;
                    break;

                case GameState.WorldMaking:
                    if (world.Update())
                    {
                        state = GameState.WorldMakeFinish;
                    }
                    break;



                case GameState.WorldMakeFinish:
                    break;

            }
        }

        internal void Draw()
        {
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
            world.Draw();
        }

        internal void DrawBG(Vector vector, int WorldHandle)
        {
            // The view runs DRAW_W tiles across and DRAW_H down from vector.
            int drawX = vector.X + Define.DRAW_W;
            int drawY = vector.Y + Define.DRAW_H;
            DX.SetDrawScreen(WorldHandle);
            world.DrawBG(vector.X, vector.Y, drawX, drawY);
        }

        internal void DrawOverLap(Vector vector, int ScreenHandle)
        {
            int drawX = vector.X + Define.DRAW_W;
            int drawY = vector.Y + Define.DRAW_H;
            DX.SetDrawScreen(ScreenHandle);
            world.DrawOverLap(vector.X, vector.Y, drawX, drawY);

            world.DrawWindow(Cursor);
        }
        internal void DrawChara(Vector vector, int ScreenHandle)
        {
            DX.SetDrawScreen(ScreenHandle);
            int drawX = vector.X + Define.DRAW_W;
            int drawY = vector.Y + Define.DRAW_H;
            world.DrawChara(vector.X, vector.Y, drawX, drawY);
        }
    }
}
