/*
 * Turns the first argument into an MRL, passes the remaining arguments to the engine after a
 * folder, and plays the media on a new player until a state event reports Ended or Error. The
 * StateChanged and PositionChanged handlers run on libVLC's thread and share the captured last,
 * time and done with Main. Main blocks on done, then prints the player's length and the last time
 * a handler recorded.
 */
using System;
using System.IO;
using System.Threading;
using VideoLan;

namespace VideoLan.Example
{
    /// <summary>
    /// Plays a media file or MRL to its end and prints the states, the length and the time seen.
    /// Usage: VideoLan.Example PATH-OR-MRL [ENGINE-OPTION...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: VideoLan.Example PATH-OR-MRL [ENGINE-OPTION...]");
                return 2;
            }
            string mrl = File.Exists(args[0]) ? new Uri(Path.GetFullPath(args[0])).AbsoluteUri : args[0];

            // The engine's first argument is a folder; the rest are its options.
            string[] engineArgs = new string[args.Length];
            engineArgs[0] = AppContext.BaseDirectory;
            // With args {clip.mp4, --no-audio}, engineArgs becomes {BaseDirectory, --no-audio};
            // args[0] is not copied because the copy starts at index 1.
            Array.Copy(args, 1, engineArgs, 1, args.Length - 1);

            ManualResetEvent done = new ManualResetEvent(false);
            long time = -1;
            VlcState last = VlcState.NothingSpecial;
            using (VideoLanClient client = new VideoLanClient(engineArgs))
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                Console.WriteLine("libVLC " + VideoLanClient.Version + ", playing " + media.MRL);
                player.Media = media;
                player.StateChanged += delegate(object sender, StateChangedEventArgs e)
                {
                    // Only a change is printed, but last is updated either way, so repeated events
                    // of the same state print once.
                    if (e.NewState != last)
                        Console.WriteLine("state: " + e.NewState);
                    last = e.NewState;
                    if (e.NewState == VlcState.Ended || e.NewState == VlcState.Error)
                        done.Set();
                };
                player.PositionChanged += delegate(object sender, PositionChangedEventArgs e)
                {
                    // time keeps -1 when no position event arrives before the end.
                    time = player.Time;
                };
                player.Play();
                done.WaitOne();
                Console.WriteLine("length: " + player.Length + " ms");
                Console.WriteLine("time: " + time + " ms");
            }
            // Returns 0 even when playback ended in Error; only the usage case returns 2.
            return 0;
        }
    }
}
