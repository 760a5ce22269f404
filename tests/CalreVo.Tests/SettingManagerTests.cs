/*
 * Checks that SettingManager round-trips settings through setting.json beside the test binaries.
 * It also checks that Load falls back to defaults when the file is missing, empty or malformed.
 * Dispose deletes the file after each test.
 */
using System;
using System.IO;
using Xunit;

namespace CalreVo.Tests
{
    public class SettingManagerTests : IDisposable
    {
        readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setting.json");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void SaveThenLoadReadsTheFileBack()
        {
            var data = new SettingInfo { Port = 8554, PacketSize = 500, User = "root", Pwd = "secret" };
            Assert.True(SettingManager.Instance.Save(data));
            // Saving null reports failure, and Load still reads back the file from the earlier
            // save.
            Assert.False(SettingManager.Instance.Save(null));

            var loaded = SettingManager.Instance.Load();
            Assert.Equal(8554, loaded.Port);
            Assert.Equal(500u, loaded.PacketSize);
            Assert.Equal("root", loaded.User);
            Assert.Equal("secret", loaded.Pwd);
        }

        [Fact]
        public void LoadFallsBackToDefaults()
        {
            var missing = SettingManager.Instance.Load();
            Assert.Equal(554, missing.Port);
            Assert.Equal("admin", missing.User);

            // Malformed JSON yields defaults rather than an exception.
            File.WriteAllText(path, "{ not json");
            Assert.Equal(2000u, SettingManager.Instance.Load().PacketSize);

            File.WriteAllText(path, "");
            Assert.Equal(554, SettingManager.Instance.Load().Port);

            // A partial file overrides only the fields it names, and the rest keep their defaults
            // of 4096 and 256.
            File.WriteAllText(path, "{\"Port\": 1554}");
            var partial = SettingManager.Instance.Load();
            Assert.Equal(1554, partial.Port);
            Assert.Equal(4096u, partial.VideoBitrate);
            Assert.Equal(256u, partial.AudioBitrate);
        }
    }
}
