// Stand-in for XNA's MediaPlayer, whose visualization MonoGame lacks: playing, pausing, volume and
// position are handed on to MonoGame's MediaPlayer, and the visualization is computed from the
// playing song's own samples (its .ogg decoded with NVorbis) at the time it has played. MonoGame's
// PlayPosition tells how far the song is decoded, which runs ahead of what is heard, so the stand-in
// keeps that time on a clock of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;

using Microsoft.Xna.Framework.Media;
using NVorbis;

namespace Stubs
{
    public class VisualizationData
    {
        internal readonly float[] Frequency_Values = new float[256];
        internal readonly float[] Sample_Values = new float[256];

        public VisualizationData()
        {
            Frequencies = new ReadOnlyCollection<float>(Frequency_Values);
            Samples = new ReadOnlyCollection<float>(Sample_Values);
        }

        /// <summary>
        /// 256 bands from low to high, each 0 to 1 over a 60 dB range.
        /// </summary>
        public ReadOnlyCollection<float> Frequencies { get; }

        /// <summary>
        /// 256 samples from -1 to 1 at the play position.
        /// </summary>
        public ReadOnlyCollection<float> Samples { get; }
    }

    public static class MediaPlayer
    {
        const int Window = 512;
        static readonly PropertyInfo File_Path = typeof(Song).GetProperty("FilePath", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<string, float[]> Decoded = new Dictionary<string, float[]>();
        static readonly Stopwatch Clock = new Stopwatch();
        static float[] Playing;
        static int Sample_Rate;

        public static bool IsVisualizationEnabled { get; set; }

        public static bool IsRepeating
        {
            get => Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating;
            set => Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = value;
        }

        public static float Volume
        {
            get => Microsoft.Xna.Framework.Media.MediaPlayer.Volume;
            set => Microsoft.Xna.Framework.Media.MediaPlayer.Volume = value;
        }

        public static MediaState State => Microsoft.Xna.Framework.Media.MediaPlayer.State;

        public static TimeSpan PlayPosition => Microsoft.Xna.Framework.Media.MediaPlayer.PlayPosition;

        public static void Play(Song song)
        {
            string path = (string)File_Path.GetValue(song);
            if (!Decoded.TryGetValue(path, out Playing))
            {
                using (VorbisReader reader = new VorbisReader(path))
                {
                    float[] all = new float[reader.TotalSamples * reader.Channels];
                    int read = 0, count;
                    while (read < all.Length && (count = reader.ReadSamples(all, read, all.Length - read)) > 0) read += count;
                    Playing = new float[all.Length / reader.Channels];
                    for (int h = 0; h < all.Length; h++) Playing[h / reader.Channels] += all[h] / reader.Channels;
                    Sample_Rate = reader.SampleRate;
                }
                Decoded[path] = Playing;
            }
            Microsoft.Xna.Framework.Media.MediaPlayer.Play(song);
            Clock.Restart();
        }

        public static void Pause()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Pause();
            Clock.Stop();
        }

        public static void Resume()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Resume();
            if (State == MediaState.Playing) Clock.Start();
        }

        public static void Stop()
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            Clock.Reset();
        }

        /// <summary>
        /// Fills data from the Window samples that start at the time played: the first 256 of
        /// them, and the magnitude of each of their 256 frequency bands. All zero when nothing
        /// plays or visualization is off.
        /// </summary>
        public static void GetVisualizationData(VisualizationData data)
        {
            Array.Clear(data.Frequency_Values);
            Array.Clear(data.Sample_Values);
            if (!IsVisualizationEnabled || State != MediaState.Playing || Playing == null) return;

            int start = (int)(Clock.Elapsed.TotalSeconds * Sample_Rate);
            float[] window = new float[Window];
            for (int h = 0; h < Window && start + h < Playing.Length; h++) window[h] = Playing[start + h];
            Array.Copy(window, data.Sample_Values, 256);

            for (int band = 0; band < 256; band++)
            {
                double re = 0, im = 0;
                for (int h = 0; h < Window; h++)
                {
                    re += window[h] * Math.Cos(2 * Math.PI * band * h / Window);
                    im -= window[h] * Math.Sin(2 * Math.PI * band * h / Window);
                }
                double magnitude = 2 * Math.Sqrt(re * re + im * im) / Window;
                data.Frequency_Values[band] = (float)Math.Clamp(1 + 20 * Math.Log10(magnitude) / 60, 0, 1);
            }
        }
    }
}
