/*
 * Checks the engine's static version strings, how the client is created from its option array, and
 * that its log gathers engine messages filtered by the chosen verbosity. A helper plays a file
 * until the Ended state, then disposes the media and player.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace VideoLan.Tests
{
    public class ClientTests
    {
        [Fact]
        public void EngineStartsFromOptionsAndGivesItsVersion()
        {
            Assert.StartsWith("3.", VideoLanClient.Version);
            Assert.False(String.IsNullOrEmpty(VideoLanClient.Compiler));

            string folder = Environment.CurrentDirectory;
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            {
                Assert.NotEqual(IntPtr.Zero, client.p_instance);
                // The current directory must be unchanged after the client starts, even though the
                // options' first entry names a folder.
                Assert.Equal(folder, Environment.CurrentDirectory);
            }
            // An empty option array leaves the native instance pointer at zero instead of
            // throwing.
            using (VideoLanClient none = new VideoLanClient(new string[0]))
                Assert.Equal(IntPtr.Zero, none.p_instance);
        }

        private static void PlayToEnd(VideoLanClient client, string mrl)
        {
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                player.Media = media;
                player.Play();
                TestMedia.WaitFor(delegate { return player.State == VlcState.Ended; }, "Ended");
            }
        }

        [Fact]
        public void LogKeepsTheEngineMessagesOfItsVerbosity()
        {
            string mrl = TestMedia.Mrl(TestMedia.Y4m("log", 32, 24, 5));
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcLog log = client.NewLog())
            {
                // With verbosity 2, messages of severity 3 reach the log. After the log is closed
                // and verbosity is set to 0, the second play must add none.
                client.LogVerbosity = 2;
                Assert.Equal(2u, client.LogVerbosity);
                PlayToEnd(client, mrl);
                Assert.True(log.Count > 0);

                List<VlcLogMessage> messages = new List<VlcLogMessage>();
                log.OpenLogs();
                while (!log.EOF)
                    messages.Add(log.getLog());
                Assert.Contains(messages, delegate(VlcLogMessage m) { return m.Severity == 3 && m.Name.Length > 0 && m.Message.Length > 0; });
                log.CloseLogs();
                // Closing the log clears it, so the count is zero before the second play.
                Assert.Equal(0u, log.Count);

                client.LogVerbosity = 0;
                PlayToEnd(client, mrl);
                log.OpenLogs();
                while (!log.EOF)
                    Assert.NotEqual(3, log.getLog().Severity);
            }
        }
    }
}
