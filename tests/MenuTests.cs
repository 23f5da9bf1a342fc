/*
 * Drives the game from power-on through the title menu and each screen it opens, pressing the stub
 * controller's buttons and stick as a player would. After each input the tests read the game's
 * fields by name and check the state the game reached. Every test runs in its own Session, and
 * most of them begin at the menu. Trial mode is on unless a test turns it off, so the locked
 * stages and the unlock item are checked as they appear in the trial.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Censored
{
    public class MenuTests
    {
        [Fact]
        public void J1_start_loads_plays_the_splash_then_the_title()
        {
            Session.Play(s =>
            {
                // On the first frame the game is still loading, but the back buffer is already
                // 1280 wide.
                Assert.Equal(state.Load, s.Get<state>("State"));
                Assert.Equal(1280, s.Game1.GraphicsDevice.PresentationParameters.BackBufferWidth);
                s.Reach(state.Splash);
                // By the time the splash shows, the stage songs are loaded, and index 22 of Stage4
                // is filled.
                Assert.NotNull(s.Get<Song[]>("Stage4")[22]);
                s.Until(() => s.Get<state>("TargetState") == state.Title);
                // TargetState turns to Title once Splash_Counter has reached 120, and State
                // follows after that.
                Assert.Equal(120, s.Get<int>("Splash_Counter"));
                s.Reach(state.Title);
                Assert.Equal("title", s.Get<Cue>("Music").Name);
                Assert.True(s.Get<Cue>("Music").IsPlaying);
                Assert.True(s.Get<bool>("Press_Start"));
                s.Tap(Buttons.Start);
                Assert.False(s.Get<bool>("Press_Start"));
            });
        }

        [Fact]
        public void J2_start_picks_the_primary_pad_and_back_at_the_prompt_ends_the_game()
        {
            Session.Play(s =>
            {
                s.Menu();
                // The stub controller is player one, so the pad that pressed Start is index 0.
                Assert.Equal(0, s.Get<int>("Primary_Pad"));
                s.Tap(Buttons.Back);
                Assert.True(s.Get<bool>("Press_Start"));
                Assert.False(s.Ended);
                // A second Back, now at the prompt, ends the game, and the end shows two frames
                // later.
                s.Tap(Buttons.Back);
                s.Frames(2);
                Assert.True(s.Ended);
            });
        }

        [Fact]
        public void J3_pointer_wraps_over_the_five_trial_items_and_B_returns_to_the_prompt()
        {
            Session.Play(s =>
            {
                // Menu(4) leaves the pointer on the last of the five trial items, so Down wraps to
                // 0 and Up wraps back to 4.
                s.Menu(4);
                Assert.Equal(4, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.DPadDown);
                Assert.Equal(0, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.DPadUp);
                Assert.Equal(4, s.Get<int>("Menu_Selection"));
                // The stick moves once, and again only after coming back to rest.
                s.Pad.Stick(new Vector2(0, -1));
                s.Frames(5);
                Assert.Equal(0, s.Get<int>("Menu_Selection"));
                s.Pad.Stick(Vector2.Zero);
                s.Frames();
                // A Y of 1 is up, so the pointer steps from 0 back to 4.
                s.Pad.Stick(new Vector2(0, 1));
                s.Frames();
                s.Pad.Stick(Vector2.Zero);
                s.Frames();
                Assert.Equal(4, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.B);
                Assert.True(s.Get<bool>("Press_Start"));
            });
        }

        [Fact]
        public void J4_music_mutes_and_restores_the_music_category_only()
        {
            Session.Play(s =>
            {
                s.Menu(1);
                s.Tap(Buttons.A);
                // Muting sets the music category's volume to 0, while MediaPlayer keeps its own
                // 0.25, so the MediaPlayer's volume takes no part in the mute.
                Assert.False(s.Get<bool>("Music_Is_On"));
                Assert.Equal(0f, s.Music_Volume);
                Assert.Equal(0.25f, Stubs.MediaPlayer.Volume);
                s.Tap(Buttons.A);
                Assert.True(s.Get<bool>("Music_Is_On"));
                Assert.Equal(1f, s.Music_Volume);
            });
        }

        [Fact]
        public void J5_stage_picker_wraps_locks_trial_stages_and_plays_an_open_one()
        {
            Session.Play(s =>
            {
                s.Menu();
                s.Tap(Buttons.A);
                s.Reach(state.Choose);
                // Stages run from 0 to 4 and wrap both ways.
                s.Tap(Buttons.DPadUp);
                Assert.Equal(4, s.Get<int>("Stage_Selected"));
                s.Tap(Buttons.DPadDown);
                Assert.Equal(0, s.Get<int>("Stage_Selected"));
                // Held down for ten frames, the stick still moves only one stage, from 0 to 1.
                s.Pad.Stick(new Vector2(0, -1));
                s.Frames(10);
                s.Pad.Stick(Vector2.Zero);
                Assert.Equal(1, s.Get<int>("Stage_Selected"));
                menu_choose[] buttons = s.Get<menu_choose[]>("Menu_Choose");
                // The chosen button is drawn at full scale and the others at 0.9.
                Assert.Equal(1.0f, buttons[1].Scale);
                Assert.Equal(0.9f, buttons[0].Scale);
                s.Tap(Buttons.DPadDown);
                // Stage 2 is locked in the trial: choosing it shows a message to player one, and
                // answering it leaves the picker in Choose.
                s.Tap(Buttons.A);
                s.Until(() => Guide.IsVisible);
                Assert.Equal("MESSAGE FOR PLAYER 1", s.Get<error>("Error").Title);
                s.Answer();
                Assert.Equal(state.Choose, s.Get<state>("State"));
                // Stage 1 is open, so choosing it starts play with Stage set to 1.
                s.Tap(Buttons.DPadUp);
                s.Tap(Buttons.A);
                s.Reach(state.Play);
                Assert.Equal(1, s.Get<int>("Stage"));
            });
        }

        [Fact]
        public void J5_B_in_the_stage_picker_returns_to_the_title()
        {
            Session.Play(s =>
            {
                s.Menu();
                s.Tap(Buttons.A);
                s.Reach(state.Choose);
                s.Tap(Buttons.B);
                s.Reach(state.Title);
            });
        }

        [Fact]
        public void J11_catalogue_slides_with_wrap_and_zooms()
        {
            Session.Play(s =>
            {
                s.Menu(2);
                s.Tap(Buttons.A);
                s.Reach(state.MIROVIA);
                // Every cover is loaded when the catalogue opens, and it starts on image 30.
                Assert.All(s.Get<Texture2D[]>("image_covers"), Assert.NotNull);
                mirovia catalogue = s.Get<mirovia>("MIROVIA");
                Assert.Equal(30, catalogue.Image);
                // With Image at 60, Right wraps to 0, and a Left push on the stick from 0 wraps
                // back to 60.
                catalogue.Image = 60;
                s.Tap(Buttons.DPadRight);
                s.Until(() => catalogue.Move_Duration == 0);
                Assert.Equal(0, catalogue.Image);
                s.Pad.Stick(new Vector2(-1, 0));
                s.Frames();
                s.Pad.Stick(Vector2.Zero);
                s.Until(() => catalogue.Move_Duration == 0);
                Assert.Equal(60, catalogue.Image);
                s.Tap(Buttons.A);
                // A zooms in until Zoom_Timer reaches Zoom_Timer_Max; B clears Is_Zoomed at once,
                // and the timer then runs back to 0 while the state stays MIROVIA.
                s.Until(() => catalogue.Zoom_Timer == catalogue.Zoom_Timer_Max);
                s.Tap(Buttons.B);
                Assert.False(catalogue.Is_Zoomed);
                s.Until(() => catalogue.Zoom_Timer == 0);
                Assert.Equal(state.MIROVIA, s.Get<state>("State"));
                s.Tap(Buttons.B);
                s.Reach(state.Title);
            });
        }

        [Fact]
        public void J12_awards_scroll_between_the_first_and_last_line()
        {
            Session.Play(s =>
            {
                s.Menu(3);
                s.Tap(Buttons.A);
                s.Reach(state.Awards);
                // Pushing up at the top leaves Award_Y at 0, its upper bound.
                s.Pad.Stick(new Vector2(0, 1));
                s.Frames(3);
                Assert.Equal(0f, s.Get<float>("Award_Y"));
                s.Pad.Stick(new Vector2(0, -1));
                // Pushing down long enough reaches the lower bound, 576 minus 28 for each entry of
                // Comments: with 30 entries, 576 - 840 = -264.
                s.Frames(500);
                Assert.Equal(576 - 28 * s.Get<string[]>("Comments").Length, s.Get<float>("Award_Y"));
                s.Pad.Stick(Vector2.Zero);
                s.Tap(Buttons.Back);
                s.Reach(state.Title);
            });
        }

        [Fact]
        public void J13_unlock_needs_a_LIVE_profile_and_only_ending_the_trial_opens_the_full_game()
        {
            Session.Play(s =>
            {
                s.Menu(4);
                s.Tap(Buttons.A);
                // With nobody signed in, choosing the fifth item shows a message to player one,
                // and the trial stays in force.
                s.Until(() => Guide.IsVisible);
                Assert.Equal("MESSAGE FOR PLAYER 1", s.Get<error>("Error").Title);
                s.Answer();
                Assert.True(Guide.IsTrialMode);
                s.Frames(2);
                Assert.Equal(4, s.Get<int>("Menu_Selection"));

                // Ending the trial cuts the menu to four items, and the next frame puts the
                // pointer back on 0, so Up now wraps to 3.
                Guide.SimulateTrialMode = false;
                s.Frames();
                Assert.Equal(0, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.DPadUp);
                Assert.Equal(3, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.DPadDown);
                Assert.Equal(0, s.Get<int>("Menu_Selection"));
                s.Tap(Buttons.A);
                s.Reach(state.Choose);
                // In the full game, Up from stage 0 wraps to stage 4, which now starts play.
                s.Tap(Buttons.DPadUp);
                s.Tap(Buttons.A);
                s.Reach(state.Play);
                Assert.Equal(4, s.Get<int>("Stage"));
            });
        }
    }
}
