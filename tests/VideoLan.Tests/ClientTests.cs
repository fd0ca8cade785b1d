using System;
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
                Assert.Equal(folder, Environment.CurrentDirectory);
            }
            using (VideoLanClient none = new VideoLanClient(new string[0]))
                Assert.Equal(IntPtr.Zero, none.p_instance);
        }
    }
}
