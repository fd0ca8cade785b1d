/*
 * Plays generated media through an engine started with the shared test options, then checks that
 * audio settings set on a player read back. One test drives a playing 5 s wave. The other queries
 * output modules and their devices without any media. Client, media and player sit in nested using
 * blocks, so they are disposed in reverse order.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace VideoLan.Tests
{
    public class AudioTests
    {
        [Fact]
        public void AudioSettingsOfAPlayingWave()
        {
            // 5000 ms at 8000 samples a second gives a 40000-sample, 5 s wave, long enough to keep
            // playing while every setting is changed.
            string mrl = TestMedia.Mrl(TestMedia.Wav("settings", 5000));
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMedia media = client.NewMedia(mrl))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                player.Media = media;
                player.Play();
                VlcAudio audio = player.Audio;
                // The output plays buffers once it has started.
                TestMedia.WaitFor(delegate { return media.Stats.i_played_abuffers > 0; }, "audio played");
                // Two tracks are expected: the "Disable" entry at index 0 plus the wave's single
                // audio track.
                Assert.Equal(2, audio.TrackCount);

                Assert.Equal("Disable", audio.TrackList[0]);
                Assert.Equal(2, audio.TrackList.Count);

                audio.Volume = 50;
                Assert.Equal(50, audio.Volume);
                audio.Mute = true;
                // Mute is polled rather than asserted at once, unlike Volume above, so a delayed
                // read-back still passes.
                TestMedia.WaitFor(delegate { return audio.Mute; }, "mute");
                audio.ToggleMute();
                TestMedia.WaitFor(delegate { return !audio.Mute; }, "unmute");

                audio.Channel = VlcAudioOutputChannel.Left;
                Assert.Equal(VlcAudioOutputChannel.Left, audio.Channel);
                audio.Delay = 250;
                Assert.Equal(250, audio.Delay);
                // The current track is kept before disabling it, so the test can still check that
                // one had been selected.
                int track = audio.Track;
                audio.Track = -1;
                TestMedia.WaitFor(delegate { return audio.Track == -1; }, "no track");
                Assert.NotEqual(-1, track);
            }
        }

        [Fact]
        public void AudioOutputsAndTheirDevices()
        {
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                VlcAudio audio = player.Audio;
                Dictionary<string, string> outputs = audio.OutputList;
                Assert.False(String.IsNullOrEmpty(outputs["alsa"]));
                Assert.False(String.IsNullOrEmpty(outputs["adummy"]));
                Assert.True(audio.SetOutput("adummy"));
                Assert.False(audio.SetOutput("no-such-output"));

                int count = audio.OutputDeviceCount("alsa");
                Assert.True(count >= 1);
                for (int i = 0; i < count; i++)
                {
                    Assert.False(String.IsNullOrEmpty(audio.OutputDeviceId("alsa", i)));
                    Assert.False(String.IsNullOrEmpty(audio.OutputDeviceLongName("alsa", i)));
                }
                audio.SetOutputDevice("alsa", audio.OutputDeviceId("alsa", 0));
            }
        }
    }
}
