using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoLan.Tests
{
    /// <summary>
    /// Engine options and the media files that the tests write for themselves.
    /// </summary>
    internal static class TestMedia
    {
        /// <summary>
        /// args[0] is a folder that every machine has; no display or sound card is needed.
        /// </summary>
        internal static readonly string[] Options = { "/", "--vout=vdummy", "--aout=alsa", "--alsa-audio-device=null" };

        private static readonly string _Folder = Directory.CreateTempSubdirectory("videolan-tests").FullName;

        internal static string Mrl(string path)
        {
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// A grey YUV4MPEG2 video of the given size, 25 frames a second.
        /// </summary>
        internal static string Y4m(string name, int width, int height, int frames)
        {
            string path = Path.Combine(_Folder, name + ".y4m");
            using (FileStream file = File.Create(path))
            {
                byte[] header = Encoding.ASCII.GetBytes("YUV4MPEG2 W" + width + " H" + height + " F25:1 Ip A1:1 C420jpeg\n");
                file.Write(header, 0, header.Length);
                byte[] frame = new byte[width * height * 3 / 2];
                for (int i = 0; i < frame.Length; i++)
                    frame[i] = 128;
                for (int f = 0; f < frames; f++)
                {
                    file.Write(Encoding.ASCII.GetBytes("FRAME\n"), 0, 6);
                    file.Write(frame, 0, frame.Length);
                }
            }
            return path;
        }

        /// <summary>
        /// A 16-bit mono PCM wave of a 440 Hz tone at 8000 samples a second.
        /// </summary>
        internal static string Wav(string name, int milliseconds)
        {
            string path = Path.Combine(_Folder, name + ".wav");
            int samples = 8000 * milliseconds / 1000;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + samples * 2);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(16000);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                    w.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000)));
            }
            return path;
        }

        /// <summary>
        /// Waits until the condition holds, and fails after the given seconds.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }
    }
}
