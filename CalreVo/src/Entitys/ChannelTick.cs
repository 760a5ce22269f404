/*
 * Pairs a channel name with an unsigned counter and raises a property change on each set so a
 * bound view refreshes.
 */
using System.Windows;
using WPFExpress.Common;

namespace CalreVo.Entitys
{
    class ChannelTick : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get => _name; set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private uint _count;
        public uint Count
        {
            get => _count; set
            {
                _count = value;
                OnPropertyChanged("Count");
            }
        }
    }
}
