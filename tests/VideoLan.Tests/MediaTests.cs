/*
 * Parses a generated 1000 ms wave and checks its MRL, its parse state, its duration within 100 ms
 * and its title. The wave carries no tags, so the expected title is the file name.
 */
using System;
using Xunit;

namespace VideoLan.Tests
{
    public class MediaTests
    {
        [Fact]
        public void MediaOfAFileIsParsed()
        {
            string mrl = TestMedia.Mrl(TestMedia.Wav("parsed", 1000));
            using (VideoLanClient client = new VideoLanClient(TestMedia.Options))
            using (VlcMedia media = client.NewMedia(mrl))
            {
                Assert.Equal(mrl, media.MRL);
                Assert.False(media.IsParsed);
                media.Parse();
                Assert.True(media.IsParsed);
                Assert.InRange(media.Duration, 900, 1100);
                Assert.Equal("parsed.wav", media.GetMeta(VlcMeta.Title));
            }
        }
    }
}
