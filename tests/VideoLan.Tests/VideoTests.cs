/*
 * Checks chapters, titles, tracks, subtitles, video output properties, snapshots, and marquee and
 * adjust settings of a player. PlayPaused plays a media until a video output exists, then pauses,
 * so values are read from a still frame. The caller owns and disposes the player it returns. The
 * prebuilt Matroska file serves the chapter and track tests, and a generated 32x24 video serves
 * the output test. The marquee test needs no media.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace VideoLan.Tests
{
    public class VideoTests
    {
        /// <summary>
        /// chapters.mkv, made once with ffmpeg: 3 s of 32x24 video at 10 frames a second, chapters
        /// at 0 and 1.5 s, and one English subtitle track.
        /// </summary>
        private static readonly string _Mkv = TestMedia.Mrl(Path.Combine(AppContext.BaseDirectory, "chapters.mkv"));

        private static VlcMediaPlayer PlayPaused(VideoLanClient client, string mrl)
        {
            VlcMediaPlayer player = client.NewMediaPlayer();
            using (VlcMedia media = client.NewMedia(mrl))
                player.Media = media;
            player.Play();
            // A vout is made only for a picture decoded before the pause.
            TestMedia.WaitFor(delegate { return player.HasVout == 1; }, "the video output");
            player.Pause();
            TestMedia.WaitFor(delegate { return player.State == VlcState.Paused; }, "Paused");
            return player;
        }

        [Fact]
        public void ChaptersAndTitles()
        {
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMediaPlayer player = PlayPaused(client, _Mkv))
            {
                // The chapter count is polled because it reaches 2 only after playback starts. The
                // other counts are then asserted at once.
                TestMedia.WaitFor(delegate { return player.ChapterCount == 2; }, "2 chapters");
                Assert.Equal(1, player.TitleCount);
                Assert.Equal(0, player.Title);
                Assert.Equal(2, player.ChapterCountForTitle(0));

                player.Chapter = 1;
                TestMedia.WaitFor(delegate { return player.Chapter == 1; }, "chapter 1");
                // From chapter 1, PreviousChapter goes back to 0 and NextChapter returns to 1.
                player.PreviousChapter();
                TestMedia.WaitFor(delegate { return player.Chapter == 0; }, "the previous chapter");
                player.NextChapter();
                TestMedia.WaitFor(delegate { return player.Chapter == 1; }, "the next chapter");
            }
        }

        [Fact]
        public void VideoAndSubtitleTracks()
        {
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMediaPlayer player = PlayPaused(client, _Mkv))
            {
                // Each count is 2 because, as the lists show, index 0 is a "Disable" entry beside
                // the one real track.
                TestMedia.WaitFor(delegate { return player.VideoTrackCount == 2 && player.SubtitleCount == 2; }, "the tracks");
                Dictionary<int, string> video = player.VideoTrackList;
                Assert.Equal(new[] { 0, 1 }, video.Keys);
                Assert.Equal("Disable", video[0]);
                Assert.NotEqual(-1, player.VideoTrack);

                Dictionary<int, string> subtitles = player.SubtitleList;
                Assert.Equal("Disable", subtitles[0]);
                Assert.Contains("English", subtitles[1]);
                player.Subtitle = 1;
                TestMedia.WaitFor(delegate { return player.Subtitle == 1; }, "the subtitle");
                player.Subtitle = -1;
                TestMedia.WaitFor(delegate { return player.Subtitle == -1; }, "no subtitle");
            }
        }

        [Fact]
        public void VideoOutputOfAPlayingY4m()
        {
            string y4m = TestMedia.Y4m("output", 32, 24, 100);
            string png = Path.ChangeExtension(y4m, ".png");
            string srt = Path.Combine(Path.GetDirectoryName(y4m), "added.srt");
            // The SRT holds one cue over the first 3 s and sits next to the video in the test
            // folder.
            File.WriteAllText(srt, "1\n00:00:00,000 --> 00:00:03,000\nHello\n");
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMediaPlayer player = PlayPaused(client, TestMedia.Mrl(y4m)))
            {
                uint width, height;
                Assert.True(player.GetVideoSize(0, out width, out height));
                Assert.Equal(new uint[] { 32, 24 }, new[] { width, height });
                // Only output 0 exists, so output 1 reports no size.
                Assert.False(player.GetVideoSize(1, out width, out height));
                // 25 comes from the F25:1 frame rate in the generated video's header.
                Assert.Equal(25f, player.Fps);

                // Width and height of 0 are passed, and the snapshot is expected at the source's
                // 32x24.
                Assert.True(player.TakeSnapshot(0, png, 0, 0));
                byte[] header = File.ReadAllBytes(png);
                // In a PNG, bytes 16 to 23 are the IHDR width and height as big-endian 32-bit
                // numbers, here 32 and 24.
                Assert.Equal(new byte[] { 0, 0, 0, 32, 0, 0, 0, 24 }, new ArraySegment<byte>(header, 16, 8).ToArray());

                player.Scale = 2f;
                Assert.Equal(2f, player.Scale);
                player.AspectRatio = "16:9";
                Assert.Equal("16:9", player.AspectRatio);
                // Setting null clears the aspect ratio, which then reads back as null.
                player.AspectRatio = null;
                Assert.Null(player.AspectRatio);
                player.CropGeometry = "4:3";
                Assert.Equal("4:3", player.CropGeometry);
                player.Fullscreen = true;
                Assert.True(player.Fullscreen);

                Assert.Equal(0, player.SubtitleCount);
                Assert.True(player.SetSubtitleFile(srt));
                // The count goes from 0 to 2 after the file is added, and it is polled because the
                // new track appears only after the call returns.
                TestMedia.WaitFor(delegate { return player.SubtitleCount == 2; }, "the subtitle file's track");
            }
        }

        [Fact]
        public void MarqueeAndAdjustAreReadBack()
        {
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMediaPlayer player = client.NewMediaPlayer())
            {
                // Marquee and adjust values are set and read back on a player with no media, and
                // the non-ASCII text must survive the round trip.
                player.SetMarqueeString(libvlc_video_marquee_option_t.libvlc_marquee_Text, "Grüße");
                Assert.Equal("Grüße", player.GetMarqueeString(libvlc_video_marquee_option_t.libvlc_marquee_Text));
                player.SetMarqueeInt(libvlc_video_marquee_option_t.libvlc_marquee_X, 12);
                Assert.Equal(12, player.GetMarqueeInt(libvlc_video_marquee_option_t.libvlc_marquee_X));

                // 2 is libvlc_adjust_Brightness.
                player.SetAdjustFloat(2, 1.5f);
                Assert.Equal(1.5f, player.GetAdjustFloat(2));
            }
        }
    }
}
