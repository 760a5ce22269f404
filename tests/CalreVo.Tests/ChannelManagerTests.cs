/*
 * Exercises the shared ChannelManager singleton against a channels.json file beside the test
 * binaries: adding, updating by name, removing, saving, reloading and iterating channels. Every
 * test uses the same instance, so Dispose deletes the file and clears the manager to give the next
 * test an empty start.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CalreVo.Tests
{
    public class ChannelManagerTests : IDisposable
    {
        readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channels.json");
        readonly ChannelManager manager = ChannelManager.Instance;

        public void Dispose()
        {
            File.Delete(path);
            manager.Clear();
        }

        static Channel New(string name, string rtsp = "rtsp://cam/1")
        {
            return new Channel { Name = name, Rtsp = rtsp, Remark = "r" + name };
        }

        [Fact]
        public void AddAppendsOrUpdatesAndRemoveRenumbers()
        {
            // The list Load returns is the same one that later Add and Remove calls change, so the
            // asserts below read it directly.
            var list = manager.Load();
            Assert.True(manager.Add(New("A")));
            Assert.True(manager.Add(New("B")));
            Assert.True(manager.Add(New("C")));
            // Adding a name that is already present replaces that channel's address instead of
            // appending, so the count stays at three.
            Assert.True(manager.Add(New("B", "rtsp://cam/2")));

            Assert.Equal(new[] { "A", "B", "C" }, list.Select(x => x.Name));
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(x => x.SN));
            Assert.Equal("rtsp://cam/2", manager.Get("B").Rtsp);

            manager.Remove("B");
            Assert.Null(manager.Get("B"));
            // Removing the middle channel renumbers C from 3 to 2.
            Assert.Equal(new[] { 1, 2 }, list.Select(x => x.SN));
        }

        [Fact]
        public void SaveThenLoadKeepsNameAddressAndRemarkOnly()
        {
            manager.Load();
            manager.Add(New("A"));
            manager.Add(New("B"));
            manager.Get("B").IsEdited = true;
            Assert.True(manager.Save());

            var json = File.ReadAllText(path);
            // Only name, address and remark reach the file; SN and the edit flag are rebuilt on
            // load.
            Assert.DoesNotContain("SN", json);
            Assert.DoesNotContain("IsEdited", json);
            Assert.DoesNotContain("IsValid", json);

            var loaded = manager.Load();
            Assert.Equal(new[] { "A", "B" }, loaded.Select(x => x.Name));
            Assert.Equal(new[] { 1, 2 }, loaded.Select(x => x.SN));
            Assert.Equal("rB", loaded[1].Remark);
            Assert.False(loaded[1].IsEdited);

            File.Delete(path);
            Assert.Empty(manager.Load());

            // An empty file loads as an empty list that still accepts adds.
            File.WriteAllText(path, "");
            Assert.Empty(manager.Load());
            Assert.True(manager.Add(New("A")));
        }

        [Fact]
        public void ForEachStopsAtTheActionThatThrows()
        {
            manager.Load();
            manager.Add(New("A"));
            manager.Add(New("B"));
            manager.Add(New("C"));

            var seen = "";
            manager.ForEach(x =>
            {
                if (x.Name == "B") throw new InvalidOperationException();
                seen += x.Name;
            });
            // The exception thrown for B ends the loop without reaching the caller, so C is never
            // visited.
            Assert.Equal("A", seen);
        }
    }
}
