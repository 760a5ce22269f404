/*
 * Describes one output channel with a name, a stream address and a remark. Each field has a
 * DataAnnotations length or pattern rule, and every set raises a property change so bound views
 * refresh. SN and IsEdited are marked JsonIgnore, so only name, address and remark reach the saved
 * JSON. ChannelManager renumbers SN after loading and on each add or remove.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using WPFExpress.Common;
using WPFExpress;

namespace CalreVo
{
    public class Channel : CustomValidation
    {
        private string _name;
        /// <summary> 序号 </summary>
        [JsonIgnore]
        public int SN { get; set; }

        /// <summary> 输出通道名称 </summary>
        [StringLength(50,ErrorMessage ="输出通道介于{2}-{1}个字符！",MinimumLength =2)]
        public string Name { get => _name; set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _rtsp;
        /// <summary> rtsp地址 </summary>
        [StringLength(255,ErrorMessage = "RTSP地址介于{2}-{1}个字符！",MinimumLength =7)]
        [RegularExpression(@"^\w+://.+",ErrorMessage ="RTSP地址错误！")]
        public string Rtsp { get => _rtsp; set
            {
                _rtsp = value;
                OnPropertyChanged("Rtsp");
            }
        }

        /// <summary>
        /// Remark has only a maximum length, so an empty remark passes.
        /// </summary>
        private string _remark;
        /// <summary> 备注 </summary>
        [StringLength(50,ErrorMessage = "备注最大允许{1}个字符！")]
        public string Remark { get => _remark; set
            {
                _remark = value;
                OnPropertyChanged("Remark");
            }
        }

        /// <summary> 编辑状态 </summary>
        [JsonIgnore]
        public bool IsEdited { get; set; }
    }
}
