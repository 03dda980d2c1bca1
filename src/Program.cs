/*
 * Entry point: starts DxLib through GameSystem, runs the frame loop, and shuts DxLib down only if
 * start-up succeeded.
 */
namespace LivingWorldDX
{
    class Program
    {
        static void Main(string[] args)
        {
            GameSystem gameSystem = new GameSystem();
            if (gameSystem.Initialize())
            {
                gameSystem.Game();
                gameSystem.Finalize_();
            }
        }
    }
}
