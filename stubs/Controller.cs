// Stand-in for the console's controller: an SDL virtual game controller attached to the SDL that
// MonoGame loaded, with a mapping for its GUID, so that MonoGame's GamePad.GetState reads it as
// player one. The game window's keyboard drives it: arrows = D-pad, I/J/K/L = left stick
// up/left/down/right, Enter = Start, Escape = Back, A = A, B = B. Tests drive it with Press,
// Release, Stick, Detach and Attach.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public class Controller : GameComponent
    {
        const string Sdl = "SDL2";

        // SDL's game controller buttons, in SDL's order; the mapping gives button n the same index.
        static readonly Buttons[] Order = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        const string Mapping = ",Virtual Controller,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,";

        static readonly (Keys, Buttons)[] Keymap = { (Keys.Up, Buttons.DPadUp), (Keys.Down, Buttons.DPadDown), (Keys.Left, Buttons.DPadLeft), (Keys.Right, Buttons.DPadRight), (Keys.Enter, Buttons.Start), (Keys.Escape, Buttons.Back), (Keys.A, Buttons.A), (Keys.B, Buttons.B) };
        static readonly Keys[] Stick_Keys = { Keys.I, Keys.J, Keys.K, Keys.L };

        static Controller()
        {
            // Binds "SDL2" below to the very library MonoGame loaded, so both share one SDL.
            IntPtr loaded = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            NativeLibrary.SetDllImportResolver(typeof(Controller).Assembly, (name, assembly, path) => name == Sdl ? loaded : IntPtr.Zero);
        }

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int device_index);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int device_index);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern Guid SDL_JoystickGetDeviceGUID(int device_index);
        [DllImport(Sdl)] static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] text, int size);
        [DllImport(Sdl)] static extern int SDL_GameControllerAddMapping([MarshalAs(UnmanagedType.LPUTF8Str)] string mapping);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        int Device = -1;
        IntPtr Joystick;
        KeyboardState Old_Keys;

        public Controller(Game game) : base(game)
        {
            Attach();
        }

        public void Attach()
        {
            if (Device >= 0) return;
            Device = SDL_JoystickAttachVirtual(1, 6, Order.Length, 0);
            if (Device < 0) throw new InvalidOperationException("SDL could not attach the virtual controller.");
            byte[] guid = new byte[33];
            SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(Device), guid, guid.Length);
            SDL_GameControllerAddMapping(Encoding.ASCII.GetString(guid, 0, 32) + Mapping);
            Joystick = SDL_JoystickOpen(Device);
        }

        /// <summary>
        /// Unplugs the controller: MonoGame sees the pad disconnected.
        /// </summary>
        public void Detach()
        {
            if (Device < 0) return;
            SDL_JoystickClose(Joystick);
            SDL_JoystickDetachVirtual(Device);
            Device = -1;
        }

        public void Press(Buttons button) => SDL_JoystickSetVirtualButton(Joystick, Array.IndexOf(Order, button), 1);

        public void Release(Buttons button) => SDL_JoystickSetVirtualButton(Joystick, Array.IndexOf(Order, button), 0);

        /// <summary>
        /// Moves the left stick; X right and Y up, each -1 to 1, as GamePadState reports them.
        /// </summary>
        public void Stick(Vector2 position)
        {
            SDL_JoystickSetVirtualAxis(Joystick, 0, (short)(position.X * 32767));
            SDL_JoystickSetVirtualAxis(Joystick, 1, (short)(-position.Y * 32767));
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            foreach ((Keys key, Buttons button) in Keymap)
            {
                if (keys.IsKeyDown(key) && Old_Keys.IsKeyUp(key)) Press(button);
                if (keys.IsKeyUp(key) && Old_Keys.IsKeyDown(key)) Release(button);
            }
            if (Array.Exists(Stick_Keys, key => keys.IsKeyDown(key) != Old_Keys.IsKeyDown(key)))
                Stick(new Vector2((keys.IsKeyDown(Keys.L) ? 1 : 0) - (keys.IsKeyDown(Keys.J) ? 1 : 0), (keys.IsKeyDown(Keys.I) ? 1 : 0) - (keys.IsKeyDown(Keys.K) ? 1 : 0)));
            Old_Keys = keys;
            base.Update(gameTime);
        }
    }
}
