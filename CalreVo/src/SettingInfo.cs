/*
 * Holds the server settings edited in the UI: port, buffer length, video and audio bitrates, user
 * and password. Each has a default and a DataAnnotations rule, and every set raises a property
 * change. The defaults of 554, 2000, 4096, 256 and "admin" all satisfy their rules, while the
 * password starts null. All six public properties are written to the settings JSON.
 */
using Newtonsoft.Json;
using CalreVo.Properties;
using System;
using System.ComponentModel.DataAnnotations;
using WPFExpress.Common;

namespace CalreVo
{
    public class SettingInfo : CustomValidation
    {
        private ushort _port =554;
        /// <summary>
        /// A ushort already caps the port at 65535, so this rule in effect rejects only 0.
        /// </summary>
        [Range(1,65535,ErrorMessage = "端口介于{1}-{2}！")]
        public ushort Port { get => _port; set
            {
                _port = value;
                OnPropertyChanged("Port");
            }
        }

        private uint _packetSize = 2000;
        /// <summary> 缓存区长度 </summary>
        [Range(100,10000,ErrorMessage = "缓存区长度介于{1}-{2}KB！")]
        public uint PacketSize { get => _packetSize; set
            {
                _packetSize = value;
                OnPropertyChanged("PacketSize");
            }
        }

        private uint _videoBitrate = 4096;
        /// <summary> 视频码率(kbps) </summary>
        [Range(200,10240,ErrorMessage = "视频码率介于{1}-{2}！")]
        public uint VideoBitrate { get => _videoBitrate; set
            {
                _videoBitrate = value;
                OnPropertyChanged("VideoBitrate");
            }
        }

        private uint _audioBitrate = 256;
        /// <summary> 音频码率 </summary>
        [Range(100,4096,ErrorMessage = "音频码率介于{1}-{2}！")]
        public uint AudioBitrate { get => _audioBitrate; set
            {
                _audioBitrate = value;
                OnPropertyChanged("AudioBitrate");
            }
        }

        private string _user = "admin";
        /// <summary>
        /// There is no minimum, so an empty user passes this rule.
        /// </summary>
        [StringLength(16, ErrorMessage = "用户最大允许{1}个字符！")]
        public string User { get => _user; set
            {
                _user = value;
                OnPropertyChanged("User");
            }
        }

        private string _pwd;
        /// <summary>
        /// Only a maximum is set, and the default null password passes the length check.
        /// </summary>
        [StringLength(128,ErrorMessage = "密码最大允许{1}个字符！")]
        public string Pwd { get => _pwd; set
            {
                _pwd = value;
                OnPropertyChanged("Pwd");
            }
        }
    }
}
