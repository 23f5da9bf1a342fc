using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Censored
{
    public class PlayTests
    {
        /// <summary>
        /// From the start to the given stage, played and faded in.
        /// </summary>
        static void Stage(Session s, int stage)
        {
            // Menu waits for the title, taps Start and leaves the pointer on the first item; the A
            // tap then opens the stage choice.
            s.Menu();
            s.Tap(Buttons.A);
            s.Reach(state.Choose);
            // Each DPadDown moves one stage down the list, so stage 1 taps once and stage 0 taps
            // none.
            for (int h = 0; h < stage; h++) s.Tap(Buttons.DPadDown);
            s.Tap(Buttons.A);
            // Reach also waits until Fade and Fade_Target are both zero, so the stage has fully
            // faded in.
            s.Reach(state.Play);
        }

        [Fact]
        public void J6_a_stage_plays_its_clips_with_captions_to_the_win_then_A_replays_and_B_returns()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                // The cue names are one-based, so stage index 0 plays "stage1".
                Assert.Equal("stage1", s.Get<Cue>("Music").Name);
                Assert.Equal(MediaState.Playing, Stubs.MediaPlayer.State);
                // The first caption list is kept so NotSame can show that reaching part 1 stores a
                // new list in Text instead of editing the old one.
                List<string> caption = s.Get<List<string>>("Text");
                s.Until(() => s.Get<int>("Part") == 1);
                Assert.NotSame(caption, s.Get<List<string>>("Text"));
                Assert.StartsWith("The goal of the game", s.Get<List<string>>("Text")[0]);
                // This wait is raised from the default of 1200 frames to 1500, since it spans
                // every clip of the stage.
                s.Until(() => s.Get<bool>("Win"), 1500);
                // Nine matches the first entry of the clip counts checked in the all-stages test.
                Assert.Equal(9, s.Get<int>("Part"));
                Assert.Empty(s.Get<List<string>>("Text"));
                s.Tap(Buttons.A);
                s.Reach(state.Play);
                Assert.False(s.Get<bool>("Win"));
                Assert.Equal(0, s.Get<int>("Part"));
                // The replay cleared Win, so it is set again to put the game back on the won stage
                // before B is tested.
                s.Set("Win", true);
                s.Tap(Buttons.B);
                s.Reach(state.Choose);
                Assert.Equal("title", s.Get<Cue>("Music").Name);
                Assert.True(s.Get<Cue>("Music").IsPlaying);
            });
        }

        [Fact]
        public void J6_the_mouth_opens_with_the_voice_and_closes_when_it_stops()
        {
            Session.Play(s =>
            {
                s.Reach(state.Splash);
                // This swap happens during the splash, before the stage starts. The first clip's
                // song is replaced with voice.ogg from the test output's data folder.
                s.Get<Song[]>("Stage0")[0] = Song.FromUri("voice", new Uri(Path.Combine(AppContext.BaseDirectory, "data", "voice.ogg")));
                Stage(s, 0);
                s.Frames(10);
                Assert.True(s.Get<face>("Face").Mouth_Scale > 0.1f);
                s.Until(() => s.Get<int>("Part") == 1);
                s.Frames(5);
                // The exact value 0.1 is the scale the closed mouth settles at once the voice
                // stops.
                Assert.Equal(0.1f, s.Get<face>("Face").Mouth_Scale);
            });
        }

        [Fact]
        public void J7_holding_A_bleeps_and_silences_voice_and_music_until_let_go()
        {
            Session.Play(s =>
            {
                Stage(s, 1);
                s.Pad.Press(Buttons.A);
                // A is held for 90 frames.
                s.Frames(90);
                Assert.True(s.Get<Cue>("Censor").IsPlaying);
                Assert.Equal(0f, Stubs.MediaPlayer.Volume);
                Assert.Equal(0f, s.Music_Volume);
                s.Pad.Release(Buttons.A);
                s.Frames();
                Assert.False(s.Get<Cue>("Censor").IsPlaying);
                // On release the voice returns to 0.25 and the music category to 1.
                Assert.Equal(0.25f, Stubs.MediaPlayer.Volume);
                Assert.Equal(1f, s.Music_Volume);
            });
        }

        [Fact]
        public void J8_start_pauses_music_and_voice_with_the_video_and_A_toggles_its_sound()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                s.Until(() => s.Get<int>("Part") == 1);
                // The pause screen's first frame is drawn before the video has a frame.
                s.Tap(Buttons.Start);
                Assert.True(s.Get<bool>("Pause"));
                Assert.True(s.Get<Cue>("Music").IsPaused);
                Assert.Equal(MediaState.Paused, Stubs.MediaPlayer.State);
                // The video player field holds the stub type, so its state and volume can be read
                // directly.
                Stubs.VideoPlayer player = s.Get<Stubs.VideoPlayer>("player");
                Assert.Equal(MediaState.Playing, player.State);
                s.Tap(Buttons.A);
                Assert.Equal(0f, player.Volume);
                s.Tap(Buttons.A);
                Assert.Equal(1f, player.Volume);
                s.Tap(Buttons.Start);
                Assert.False(s.Get<bool>("Pause"));
                Assert.False(s.Get<Cue>("Music").IsPaused);
                Assert.Equal(MediaState.Playing, Stubs.MediaPlayer.State);
                // Unpausing stops the video rather than pausing it.
                Assert.Equal(MediaState.Stopped, player.State);
            });
        }

        [Fact]
        public void J9_back_asks_and_keep_playing_goes_on_while_return_fades_to_the_title()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                s.Tap(Buttons.Back);
                s.Until(() => Guide.IsVisible);
                Assert.Equal("WARNING", s.Get<error>("Error").Title);
                Assert.True(s.Get<bool>("Guide_Paused"));
                // With no moves down, Answer picks the first button of the box, keep playing.
                // Answer(1) below picks the second, return.
                s.Answer();
                s.Frames(2);
                Assert.False(s.Get<bool>("Pause"));
                Assert.Equal(state.Play, s.Get<state>("State"));
                s.Tap(Buttons.Back);
                s.Answer(1);
                s.Frames();
                Assert.Equal(MediaState.Stopped, Stubs.MediaPlayer.State);
                Assert.Equal(MediaState.Stopped, s.Get<Stubs.VideoPlayer>("player").State);
                s.Reach(state.Title);
                Assert.Equal("title", s.Get<Cue>("Music").Name);
            });
        }

        [Fact]
        public void J10_losing_the_pad_holds_play_behind_the_box_until_it_is_back_and_answered()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                s.Pad.Detach();
                s.Until(() => Guide.IsVisible);
                Assert.Equal("GAMEPAD 1 DISCONNECTED", s.Get<error>("Error").Title);
                int part = s.Get<int>("Part");
                // Part and Voice_Wait are snapshotted so that, 150 frames later, equal values show
                // that neither clips nor the voice timer advanced.
                int wait = s.Get<int>("Voice_Wait");
                s.Frames(150);
                Assert.Equal(part, s.Get<int>("Part"));
                Assert.Equal(wait, s.Get<int>("Voice_Wait"));
                Assert.True(s.Get<bool>("Pause"));
                s.Pad.Attach();
                // Two frames pass so the reattached pad is seen before Answer taps A.
                s.Frames(2);
                s.Answer();
                s.Frames(2);
                Assert.False(s.Get<bool>("Pause"));
                s.Until(() => s.Get<int>("Part") == part + 1);
            });
        }

        [Fact]
        public void Every_stage_plays_its_music_and_is_won_exactly_after_its_last_clip()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                // Clip counts per stage. From part 0, clips-1 calls to Text_Advance must not win,
                // and the next one must. For stage 0, eight calls leave Win false and the ninth
                // sets it.
                int[] clips = { 9, 15, 14, 11, 23 };
                for (int stage = 0; stage < 5; stage++)
                {
                    s.Set("Stage", stage);
                    // Init_Level is called directly instead of going through the menu; two frames
                    // then let the music cue start.
                    s.Call("Init_Level");
                    s.Frames(2);
                    Assert.Equal("stage" + (stage + 1), s.Get<Cue>("Music").Name);
                    Assert.True(s.Get<Cue>("Music").IsPlaying);
                    for (int part = 1; part < clips[stage]; part++)
                    {
                        s.Call("Text_Advance");
                        Assert.False(s.Get<bool>("Win"));
                        Assert.NotEmpty(s.Get<List<string>>("Text"));
                    }
                    s.Call("Text_Advance");
                    Assert.True(s.Get<bool>("Win"));
                }
            });
        }

        [Fact]
        public void Eyes_glance_by_the_stage_rules_and_blink()
        {
            Session.Play(s =>
            {
                Stage(s, 0);
                face face = s.Get<face>("Face");
                // Setting Eye_Wait to 1 makes the next Face_Move glance. On stage 0 the left eye
                // target moves 5 left and the wait resets to 20.
                face.Eye_Wait = 1;
                s.Call("Face_Move");
                // The last argument compares to 3 decimal places.
                Assert.Equal(face.Original_Left.X - 5, face.Target_Left.X, 3);
                Assert.Equal(face.Original_Left.Y, face.Target_Left.Y, 3);
                Assert.Equal(20, face.Eye_Wait);
                face.Eye_Wait = 1;
                s.Call("Face_Move");
                Assert.Equal(face.Original_Right, face.Target_Right);
                face.Blink_Timer = 1;
                s.Call("Face_Move");
                Assert.True(face.Is_Blinking);
                s.Frames(6);
                Assert.False(face.Is_Blinking);
            });
        }

        [Fact]
        public void Random_integers_include_both_bounds_and_angles_point_as_on_screen()
        {
            HashSet<int> seen = new HashSet<int>();
            // Across 200 draws from (0, 1), both 0 and 1 must appear, which shows the upper bound
            // is included.
            for (int h = 0; h < 200; h++) seen.Add(MyMath.GetRandomInteger(0, 1));
            Assert.Equal(new HashSet<int> { 0, 1 }, seen);
            // GetVector(π) gives X of -1, and GetVector(π/2) gives Y of +1.
            Assert.Equal(-1f, MyMath.GetVector(MathHelper.Pi).X, 3);
            Assert.Equal(1f, MyMath.GetVector(MathHelper.PiOver2).Y, 3);
        }
    }
}
