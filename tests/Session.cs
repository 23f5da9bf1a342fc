using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Censored
{
    /// <summary>
    /// Runs Game1 with the controller stand-in as Program.Main joins them, and a test script on
    /// another thread in lock-step with it: the game waits inside Update while the script runs,
    /// and Frames(n) lets it run n more frames. A frame is the first Update after a Draw: when
    /// the game catches up with several Updates in one tick, SDL reads the controller only before
    /// the first of them.
    /// </summary>
    sealed class Session : DrawableGameComponent
    {
        readonly SemaphoreSlim Game_Turn = new SemaphoreSlim(0);
        readonly SemaphoreSlim Script_Turn = new SemaphoreSlim(0);
        public readonly Game1 Game1;
        public readonly Stubs.Controller Pad;
        public bool Ended;
        bool Done;
        bool Drawn = true;

        Session(Game1 game, Stubs.Controller pad) : base(game)
        {
            Game1 = game;
            Pad = pad;
        }

        /// <summary>
        /// Runs the script in a process of its own, as "dotnet Tests.dll test": MonoGame DesktopGL
        /// runs one game a process, and its sound and graphics do not start again after a game ends.
        /// </summary>
        public static void Play(Action<Session> script, [CallerMemberName] string test = null)
        {
            if (Environment.GetEnvironmentVariable("SESSION_TEST") != test)
            {
                ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { typeof(Session).Assembly.Location, test }) { RedirectStandardOutput = true, RedirectStandardError = true };
                start.Environment["SESSION_TEST"] = test;
                using (Process child = Process.Start(start))
                {
                    Task<string> output = child.StandardOutput.ReadToEndAsync();
                    Task<string> errors = child.StandardError.ReadToEndAsync();
                    if (!child.WaitForExit(300000)) child.Kill();
                    child.WaitForExit();
                    Assert.True(child.ExitCode == 0, output.Result + errors.Result);
                }
                return;
            }

            Exception failure = null;
            using (Game1 game = new Game1())
            {
                Stubs.Controller pad = new Stubs.Controller(game);
                game.Components.Add(pad);
                Session session = new Session(game, pad);
                game.Components.Add(session);
                Thread thread = new Thread(() =>
                {
                    session.Script_Turn.Wait();
                    try { script(session); }
                    catch (Exception e) { failure = e; }
                    session.Done = true;
                    session.Game_Turn.Release();
                }) { IsBackground = true };
                thread.Start();
                game.Run();
                session.Ended = true;
                session.Script_Turn.Release();
                thread.Join();
            }
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// The child process's start: runs the one test it is named.
        /// </summary>
        static int Main(string[] args)
        {
            MethodInfo test = typeof(Session).Assembly.GetTypes().SelectMany(type => type.GetMethods()).Single(method => method.Name == args[0]);
            try
            {
                test.Invoke(Activator.CreateInstance(test.DeclaringType), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Drawn = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (!Drawn) return;
            Drawn = false;
            if (!Done)
            {
                Script_Turn.Release();
                Game_Turn.Wait();
            }
            if (Done) Game.Exit();
        }

        public void Frames(int count = 1)
        {
            for (int h = 0; h < count && !Ended; h++)
            {
                Game_Turn.Release();
                Script_Turn.Wait();
            }
        }

        public void Until(Func<bool> condition, int limit = 1200)
        {
            for (int h = 0; !condition(); h++)
            {
                Assert.True(h < limit, "waited " + limit + " frames");
                Frames();
            }
        }

        public void Tap(Buttons button)
        {
            Pad.Press(button);
            Frames();
            Pad.Release(button);
            Frames();
        }

        public T Get<T>(string field) => (T)typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game1);

        public void Set(string field, object value) => typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game1, value);

        public void Call(string method) => typeof(Game1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game1, null);

        /// <summary>
        /// Waits out any fade into the given state.
        /// </summary>
        public void Reach(state target)
        {
            Until(() => Get<state>("State") == target && Get<int>("Fade") == 0 && Get<int>("Fade_Target") == 0);
        }

        /// <summary>
        /// From the start: past the splash, Start on the prompt, the menu's pointer on item.
        /// </summary>
        public void Menu(int item = 0)
        {
            Reach(state.Title);
            Tap(Buttons.Start);
            for (int h = 0; h < item; h++) Tap(Buttons.DPadDown);
        }

        /// <summary>
        /// Answers the open box with the controller: the focus moved down, then A.
        /// </summary>
        public void Answer(int down = 0)
        {
            Until(() => Guide.IsVisible);
            for (int h = 0; h < down; h++) Tap(Buttons.DPadDown);
            Tap(Buttons.A);
            Assert.False(Guide.IsVisible);
        }

        public float Music_Volume => ((float[])typeof(Microsoft.Xna.Framework.Audio.AudioCategory).GetField("_volume", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<Microsoft.Xna.Framework.Audio.AudioCategory>("Volume_Music")))[0];
    }
}
