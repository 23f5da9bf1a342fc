/*
 * Holds a menu choice's vertical position and a scale that starts at 0.9.
 */
namespace Censored
{
    class menu_choose
    {
        public float Y;
        public float Scale = 0.9F;
        public menu_choose(float y)
        {
            Y = y;
        }
    }
}
