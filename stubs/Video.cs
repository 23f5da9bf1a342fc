// Stand-in for XNA's Video and VideoPlayer, which MonoGame DesktopGL does not implement. The video
// renderer is not rebuilt: a Video is its size, length and frame rate, read by VideoReader from
// its own .xnb; the player keeps the clock (Playing until Duration has passed, then Stopped) and,
// once the first frame's time has passed, hands out a blank frame of the video's size.
using System;
using System.Diagnostics;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Stubs
{
    public sealed class Video
    {
        internal GraphicsDevice Graphics_Device;
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        public float FramesPerSecond { get; internal set; }
    }

    /// <summary>
    /// Reads a Video: width and height (Int32), duration in milliseconds (Int32), frames per second
    /// (Single).
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new Video { Graphics_Device = graphics.GraphicsDevice, Width = input.ReadInt32(), Height = input.ReadInt32(), Duration = TimeSpan.FromMilliseconds(input.ReadInt32()), FramesPerSecond = input.ReadSingle() };
        }
    }

    public sealed class VideoPlayer
    {
        readonly Stopwatch Clock = new Stopwatch();
        Video Playing;
        Texture2D Frame;

        public float Volume { get; set; } = 1;

        public MediaState State
        {
            get
            {
                if (Playing == null || Clock.Elapsed >= Playing.Duration || !Clock.IsRunning && Clock.Elapsed == TimeSpan.Zero) return MediaState.Stopped;
                return Clock.IsRunning ? MediaState.Playing : MediaState.Paused;
            }
        }

        public void Play(Video video)
        {
            if (Playing != video)
            {
                Frame?.Dispose();
                Frame = null;
            }
            Playing = video;
            Clock.Restart();
        }

        public void Pause() => Clock.Stop();

        public void Resume() => Clock.Start();

        public void Stop() => Clock.Reset();

        public Texture2D GetTexture()
        {
            if (Clock.Elapsed.TotalSeconds < 1 / Playing.FramesPerSecond) return null;
            if (Frame == null) Frame = new Texture2D(Playing.Graphics_Device, Playing.Width, Playing.Height);
            return Frame;
        }
    }
}
