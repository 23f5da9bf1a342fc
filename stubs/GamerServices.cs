// Stand-in for the console's Xbox LIVE and Guide (XNA's GamerServices), which MonoGame DesktopGL
// does not have. The Guide's boxes are printed on the console and answered with the given
// player's controller: up/down move the focus, A chooses, B cancels. The sign-in and store
// services are not rebuilt: nobody can sign in and nothing can be bought, and the trial stays
// in force unless a test's own call to SimulateTrialMode ends it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public enum NotificationPosition { TopLeft, TopCenter, TopRight, CenterLeft, Center, CenterRight, BottomLeft, BottomCenter, BottomRight }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            Guide.Update();
            base.Update(gameTime);
        }
    }

    public static class Guide
    {
        class Box : IAsyncResult
        {
            public PlayerIndex Player;
            public string Title;
            public string Text;
            public List<string> Buttons;
            public int Focus;
            public string Default_Text;
            public int? Answer;
            public string Typed;
            public GamePadState Old;
            public AsyncCallback Callback;
            public ManualResetEvent Done = new ManualResetEvent(false);
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle => Done;
            public bool CompletedSynchronously => false;
            public bool IsCompleted { get; set; }
        }

        static Box Open;

        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode => SimulateTrialMode;

        public static bool IsVisible => Open != null;

        /// <summary>
        /// This value is stored but never read, because this stub draws no notifications, while XNA
        /// places its pop-ups by it.
        /// </summary>
        public static NotificationPosition NotificationPosition { get; set; }

        /// <summary>
        /// Any number of buttons is taken here, where XNA's Guide throws an ArgumentException when
        /// more than three are given.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Show(new Box { Player = player, Title = title, Text = text, Buttons = buttons.ToList(), Focus = focusButton, Callback = callback, AsyncState = state });
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Box)result).Answer;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Show(new Box { Player = player, Title = title, Text = description, Default_Text = defaultText, Callback = callback, AsyncState = state });
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Box)result).Typed;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Sign-in is not available here: no profile can be signed in.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("The marketplace is not available here: nothing can be bought.");
        }

        static Box Show(Box box)
        {
            if (Open != null) throw new InvalidOperationException("The Guide is already visible.");
            box.Old = GamePad.GetState(box.Player);
            Open = box;
            Print();
            return box;
        }

        static void Print()
        {
            Console.WriteLine("[" + Open.Title + "] " + Open.Text);
            if (Open.Buttons == null) Console.WriteLine("  > " + Open.Default_Text + "   (A accepts, B cancels)");
            else for (int h = 0; h < Open.Buttons.Count; h++) Console.WriteLine((h == Open.Focus ? "  > " : "    ") + Open.Buttons[h]);
        }

        internal static void Update()
        {
            if (Open == null) return;
            GamePadState pad = GamePad.GetState(Open.Player);
            GamePadState old = Open.Old;
            Open.Old = pad;
            if (Open.Buttons != null && Open.Buttons.Count > 1)
            {
                int move = 0;
                if (pad.DPad.Down == ButtonState.Pressed && old.DPad.Down == ButtonState.Released) move = 1;
                if (pad.DPad.Up == ButtonState.Pressed && old.DPad.Up == ButtonState.Released) move = -1;
                if (move != 0)
                {
                    Open.Focus = (Open.Focus + move + Open.Buttons.Count) % Open.Buttons.Count;
                    Print();
                }
            }
            if (pad.Buttons.A == ButtonState.Pressed && old.Buttons.A == ButtonState.Released)
            {
                // Nothing can be typed in this stub: accepting gives back the default text
                // unchanged, whereas XNA's Guide opens an on-screen keyboard to edit it.
                if (Open.Buttons == null) Open.Typed = Open.Default_Text;
                else Open.Answer = Open.Focus;
                Close();
            }
            else if (pad.Buttons.B == ButtonState.Pressed && old.Buttons.B == ButtonState.Released) Close();
        }

        static void Close()
        {
            Box box = Open;
            Open = null;
            Console.WriteLine("[" + box.Title + "] closed: " + (box.Buttons == null ? box.Typed ?? "cancelled" : box.Answer == null ? "cancelled" : box.Buttons[box.Answer.Value]));
            box.IsCompleted = true;
            box.Done.Set();
            if (box.Callback != null) box.Callback(box);
        }
    }

    public class Gamer
    {
        public string Gamertag { get; protected set; }

        /// <summary>
        /// The profiles signed in on this machine: none, since the sign-in service is not here.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; protected set; }
        public bool IsGuest { get; protected set; }
        public bool IsSignedInToLive { get; protected set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; protected set; }
    }

    public class SignedInGamerCollection : List<SignedInGamer>
    {
        public SignedInGamer this[PlayerIndex index] => Find(gamer => gamer.PlayerIndex == index);
    }
}
