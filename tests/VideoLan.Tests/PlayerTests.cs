/*
 * Plays generated YUV4MPEG2 videos through a player and checks its states, its length, seeking
 * while paused, the events it raises, and playing with no media. The tests poll with WaitFor
 * because the state changes after Play returns. The event test gathers values under locks and
 * checks them only after the player is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VideoLan.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void ShortFilePlaysToItsEnd()
        {
            string mrl = TestMedia.Mrl(TestMedia.Y4m("end", 32, 24, 25));
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                player.Media = media;
                // The media read back from the player is disposed by this using, while the local
                // media stays in use.
                using (VlcMedia set = player.Media)
                    Assert.Equal(mrl, set.MRL);
                player.Play();
                TestMedia.WaitFor(delegate { return player.State == VlcState.Playing; }, "Playing");
                Assert.True(player.IsPlaying);
                TestMedia.WaitFor(delegate { return player.Length > 0; }, "the length");
                // 25 frames at 25 frames a second is 1000 ms, checked within 100 ms.
                Assert.InRange(player.Length, 900, 1100);
                TestMedia.WaitFor(delegate { return player.State == VlcState.Ended; }, "Ended");
                Assert.False(player.IsPlaying);
            }
        }

        [Fact]
        public void TimeAndPositionSetWhilePausedAreReadBack()
        {
            string mrl = TestMedia.Mrl(TestMedia.Y4m("seek", 32, 24, 100));
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                player.Media = media;
                player.Play();
                TestMedia.WaitFor(delegate { return player.State == VlcState.Playing; }, "Playing");
                Assert.True(player.IsSeekable);
                Assert.True(player.CanPause);
                // Pausing first keeps the time from moving between a set and its read-back.
                player.Pause();
                TestMedia.WaitFor(delegate { return player.State == VlcState.Paused; }, "Paused");

                player.Time = 2000;
                TestMedia.WaitFor(delegate { return player.Time == 2000; }, "the time set");
                player.Position = 0.25f;
                TestMedia.WaitFor(delegate { return Math.Abs(player.Position - 0.25f) < 0.01f; }, "the position set");
                // The clip is 100 frames, or 4000 ms, so position 0.25 is 1000 ms, accepted within
                // 40 ms.
                Assert.InRange(player.Time, 960, 1040);

                player.Stop();
                Assert.Equal(VlcState.Stopped, player.State);
            }
        }

        [Fact]
        public void EventsGiveStatesAndRisingPositions()
        {
            string mrl = TestMedia.Mrl(TestMedia.Y4m("events", 32, 24, 25));
            List<VlcState> states = new List<VlcState>();
            List<float> positions = new List<float>();
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                // The handlers write the lists while the test polls them, so every access takes
                // the list's lock.
                player.StateChanged += delegate(object sender, StateChangedEventArgs e) { lock (states) states.Add(e.NewState); };
                player.PositionChanged += delegate(object sender, PositionChangedEventArgs e) { lock (positions) positions.Add(e.Position); };
                player.Media = media;
                player.Play();
                TestMedia.WaitFor(delegate { lock (states) return states.Contains(VlcState.Ended); }, "Ended");
            }
            // These asserts run once the player is disposed. Playing must appear, and before
            // Ended.
            Assert.True(states.IndexOf(VlcState.Playing) >= 0 && states.IndexOf(VlcState.Playing) < states.IndexOf(VlcState.Ended));
            Assert.NotEmpty(positions);
            for (int i = 0; i < positions.Count; i++)
            {
                // Every position lies in the range 0.0001 to 1 and never falls, and the last
                // exceeds the first, so playback really advanced.
                Assert.InRange(positions[i], 0.0001f, 1f);
                Assert.True(i == 0 || positions[i] >= positions[i - 1]);
            }
            Assert.True(positions[positions.Count - 1] > positions[0]);
        }

        [Fact]
        public void PlayWithNoMediaIsTracedNotThrown()
        {
            StringWriter trace = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(trace);
            // The listener catches what the player writes to Trace. It is removed in finally so
            // later tests don't write into this writer.
            Trace.Listeners.Add(listener);
            try
            {
                using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
                using (VlcMediaPlayer player = client.NewMediaPlayer())
                    player.Play();
                // Flushing makes sure buffered trace text has reached the StringWriter before it
                // is read.
                listener.Flush();
                Assert.Contains("No associated media descriptor", trace.ToString());
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
