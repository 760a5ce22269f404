/*
 * Checks that installing or uninstalling a file that does not exist returns false and leaves the
 * ref error string untouched.
 */
using CalreVo.Util;
using Xunit;

namespace CalreVo.Tests
{
    public class InstallHelperTests
    {
        [Fact]
        public void MissingFileGivesFalseAndKeepsError()
        {
            string error = "before";
            Assert.False(InstallHelper.Instance.Install("no-such-assembly.dll", ref error));
            Assert.False(InstallHelper.Instance.UnInstall("no-such-assembly.dll", ref error));
            Assert.Equal("before", error);
        }
    }
}
