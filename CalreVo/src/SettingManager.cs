/*
 * Reads and writes one SettingInfo as indented UTF-8 JSON in setting.json in the program's base
 * directory, through a single lazily created instance. Load never throws. When the file is missing
 * or cannot be read or parsed, it returns a fresh SettingInfo with the built-in defaults. Default
 * gives those defaults without touching disk.
 */
using Newtonsoft.Json;
using CalreVo.Properties;
using System;
using System.IO;
using System.Text;

namespace CalreVo
{
    public class SettingManager
    {
        const string file = "setting.json";
        static SettingManager _instance = null;
        SettingManager() { }
        public static SettingManager Instance
        {
            get
            {
                if (_instance == null) _instance = new SettingManager();
                return _instance;
            }
        }

        public SettingInfo Load()
        {
            SettingInfo setting = new SettingInfo();
            try
            {
                var path =Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(path))
                {
                    using (var sr=new StreamReader(path,Encoding.UTF8))
                    {
                        // Json.NET builds a new SettingInfo whose field initializers have run, so
                        // a file holding only Port still yields VideoBitrate 4096. Out-of-range
                        // values are loaded as they are. An empty file or a null literal gives the defaults.
                        setting = JsonConvert.DeserializeObject<SettingInfo>(sr.ReadToEnd()) ?? new SettingInfo();
                    }
                }
            }
            catch { }
            return setting;
        }

        public SettingInfo Default()
        {
            return new SettingInfo();
        }

        public bool Save(SettingInfo data)
        {
            bool ok = false;
            // A null argument returns false and leaves the file untouched.
            if (data == null) return ok;
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                var json = JsonConvert.SerializeObject(data, Formatting.Indented);
                using (var sw=new StreamWriter(path,false,Encoding.UTF8))
                {
                    sw.Write(json);
                    sw.Flush();
                    // Set only after the whole JSON has been written over the old file.
                    ok = true;
                }
            }
            catch { }
            return ok;
        }
    }
}
