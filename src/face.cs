/*
 * Holds a face's state: eye and mouth positions, current pupil positions with their target and
 * original copies, and blink and eye-movement counters and flags. The constructor sets the targets
 * and originals from the given pupils.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Censored
{
    class face
    {
        public Vector2 Position_Eyes;
        public Vector2 Position_Mouth;
        public Vector2 Pupil_Left;
        public Vector2 Pupil_Right;
        public Vector2 Target_Left;
        public Vector2 Target_Right;
        public Vector2 Original_Left;
        public Vector2 Original_Right;
        public List<int> Eye_Angles = new List<int>();
        public int Eye_Wait = 60;
        public float Mouth_Scale;
        /// <summary>
        /// Each face draws its own starting blink count from MyMath with bounds 240 and 300.
        /// </summary>
        public int Blink_Timer = MyMath.GetRandomInteger(240, 300);
        public bool Is_Blinking;
        public bool Eye_Center = true;
        public face(Vector2 position_eyes, Vector2 position_mouth, Vector2 position_pupil_left, Vector2 position_pupil_right)
        {
            Position_Eyes = position_eyes;
            Position_Mouth = position_mouth;
            Pupil_Left = position_pupil_left;
            Pupil_Right = position_pupil_right;
            // Pupil, target and original positions all match when the face is created.
            Target_Left = Pupil_Left;
            Target_Right = Pupil_Right;
            Original_Left = Pupil_Left;
            Original_Right = Pupil_Right;
        }
    }
}
