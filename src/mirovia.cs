namespace Censored
{
    /// <summary>
    /// Scroll and zoom state of the games catalogue.
    /// </summary>
    class mirovia
    {
        public int Image;
        public int Width;
        public float Scale;
        public int Move_Duration;
        public int Move_Speed;
        public int Move_Amount;
        /// <summary>
        /// The spacing of the covers: 1280 px wide, drawn at 0.25. It is a whole multiple of both
        /// speeds, so a slide ends exactly on 0.
        /// </summary>
        public int Duration_Max = 320;
        public int Speed_Dpad = 20;
        public int Speed_LS = 40;
        public bool Is_Zoomed;
        public int Zoom_Timer;
        /// <summary>
        /// A float, so Zoom_Timer / Zoom_Timer_Max is a fraction and the zoom grows step by step.
        /// </summary>
        public float Zoom_Timer_Max = 20;
    }
}
