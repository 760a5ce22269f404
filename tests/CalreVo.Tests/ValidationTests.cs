/*
 * Checks that Error and IsValid surface the message of the first broken DataAnnotations rule on
 * settings and channels.
 */
using Xunit;

namespace CalreVo.Tests
{
    public class ValidationTests
    {
        [Fact]
        public void BrokenRulesAreReportedWithTheirMessages()
        {
            var defaults = new SettingInfo();
            Assert.True(defaults.IsValid);
            Assert.Equal("", defaults.Error);

            // A one-character name breaks the length rule, so that rule is reported even though
            // the address is good.
            var channel = new Channel { Name = "A", Rtsp = "rtsp://cam/1" };
            Assert.False(channel.IsValid);
            Assert.Equal("输出通道介于2-50个字符！", channel.Error);

            channel.Name = "AB";
            Assert.True(channel.IsValid);
            channel.Rtsp = "cam/1/stream";
            Assert.Equal("RTSP地址错误！", channel.Error);

            // A packet size of 50 falls below the allowed range.
            var setting = new SettingInfo { PacketSize = 50 };
            Assert.False(setting.IsValid);
            Assert.Equal("缓存区长度介于100-10000KB！", setting.Error);
        }
    }
}
