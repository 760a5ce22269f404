/*
 * Drives the RtspLiveServer binding through init, adding two media, name lookup, start and stop.
 */
using RLSDK;
using Xunit;

namespace CalreVo.Tests
{
    public class RtspLiveServerTests
    {
        [Fact]
        public void InitAddStartAndStopThroughTheBinding()
        {
            Assert.Equal((int)RtspLiveServer.RLS_RET.RLS_OK, RtspLiveServer.RLS_Init(8554, 2000 * 1024, "admin", "secret"));
            Assert.Equal(0, RtspLiveServer.RLS_AddMedia2("rtsp://cam/1", "one", 4096, 256, false));
            Assert.Equal(0, RtspLiveServer.RLS_AddMedia("rtsp://cam/2", "two"));
            // Lookup returns 0 for a known name and -1 for an unknown one.
            Assert.Equal(0, RtspLiveServer.RLS_LookUp("two"));
            Assert.Equal(-1, RtspLiveServer.RLS_LookUp("three"));

            RtspLiveServer.RLS_Start();
            Assert.Equal(0, RtspLiveServer.RLS_Status());
            // Status reads 0 while the server runs and -1 after stop.
            RtspLiveServer.RLS_Stop();
            Assert.Equal(-1, RtspLiveServer.RLS_Status());
        }
    }
}
