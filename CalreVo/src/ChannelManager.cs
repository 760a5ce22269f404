/*
 * Holds the single in-memory channel list the UI works with and keeps each SN numbered 1..n in
 * list order. The list is read from and written to indented UTF-8 JSON in channels.json in the
 * program's base directory. Add, Remove and Clear change the list in memory only, so nothing
 * reaches disk until Save. Every operation swallows its exceptions, and the bool results are the
 * only sign of failure.
 */
using Newtonsoft.Json;
using CalreVo.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace CalreVo
{
    public class ChannelManager
    {
        const string file = "channels.json";
        ObservableCollection<Channel> channels= new ObservableCollection<Channel>();
        static ChannelManager _instance = null;
        ChannelManager() { }
        public static ChannelManager Instance
        {
            get
            {
                if (_instance == null) _instance = new ChannelManager();
                return _instance;
            }
        }

        public ObservableCollection<Channel> Load()
        {
            try
            {
                // Clearing first means a missing or unreadable file yields an empty list.
                channels.Clear();
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(path))
                {
                    using (var sr = new StreamReader(path,Encoding.UTF8))
                    {
                        // This replaces the collection object, so a reference obtained before Load
                        // keeps pointing at the cleared old list.
                        // An empty file or a null literal deserializes to null and yields an empty list.
                        channels = JsonConvert.DeserializeObject<ObservableCollection<Channel>>(sr.ReadToEnd()) ?? new ObservableCollection<Channel>();
                    }
                    ResetSn();
                }
            }catch 
            {
                
            }
            return channels;
        }

        /// <summary>
        /// Stops silently at the first item whose action throws, and items before it have already
        /// been handled. Adding or removing channels inside the action also ends the loop this way.
        /// </summary>
        public void ForEach(Action<Channel> action)
        {
            try
            {
                foreach (var item in channels)
                {
                    action(item);
                }
            }catch
            {

            }
        }

        public bool Add(Channel data)
        {
            bool ok = false;
            try
            {
                // Names are compared exactly with ==, so the comparison is case-sensitive. For [A,
                // B], Add(B') copies the address and remark onto the stored B and the count stays
                // 2, while Add(C) appends C with SN 3. Both calls return true.
                var chn = channels.FirstOrDefault(x => x.Name == data.Name);
                if (chn == null)
                {
                    channels.Add(data);
                    ResetSn();
                }
                else
                {
                    chn.Rtsp = data.Rtsp;
                    chn.Remark = data.Remark;
                }
                ok = true;
            }
            catch { }
            return ok;
        }

        public void Remove(string name)
        {
            try
            {
                var chn = channels.FirstOrDefault(x => x.Name == name);
                if (chn != null)
                {
                    channels.Remove(chn);
                    // Renumbering keeps SN contiguous. Removing the middle of three channels
                    // leaves SN 1 and 2.
                    ResetSn();
                }
            }
            catch { }
        }

        public void Clear()
        {
            try
            {
                channels.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Returns null when no channel has exactly this name.
        /// </summary>
        public Channel Get(string name)
        {
            return channels.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Numbers channels from 1 in the current list order.
        /// </summary>
        private void ResetSn()
        {
            try
            {
                int i = 0;
                foreach(var item in channels)
                {
                    item.SN = ++i;
                }
            }catch { }
        }

        public bool Save()
        {
            bool ok = false;
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                var json = JsonConvert.SerializeObject(channels, Formatting.Indented);
                // Passing false overwrites the file, and ok becomes true only once the write has
                // finished.
                using (var sw = new StreamWriter(path,false,Encoding.UTF8))
                {
                    sw.Write(json);
                    sw.Flush();
                    ok = true;
                }
            }catch { }
            return ok;
        }
    }
}
