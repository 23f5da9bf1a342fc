/*
 * Keeps ten score rows, each with a display string and a scale, beside two flags and the result of
 * an asynchronous keyboard request.
 */
using System;

namespace Censored
{
    class highscore
    {
        /// <summary>
        /// 10 entries, as SaveGameData holds 10.
        /// </summary>
        public score[] Score = new score[10];
        public string[] Display = new string[10];
        public float[] Scale = new float[10];
        public bool Entered;
        public bool New;
        public IAsyncResult Keyboard_Result;
        public highscore(bool is_new)
        {
            New = is_new;
        }
    }
}
