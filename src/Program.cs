/*
 * Starts the game with the virtual controller component added before Run begins its loop.
 */
namespace Censored
{
    static class Program
    {
        static void Main()
        {
            using (var game = new Game1())
            {
                game.Components.Add(new Stubs.Controller(game));
                game.Run();
            }
        }
    }
}
