/*
 * Stand-in for WPFExpress.Common.NotifyPropertyChanged (WPFExpress is served by no registry):
 * raises PropertyChanged for the name given to OnPropertyChanged.
 */
using System.ComponentModel;

namespace WPFExpress.Common
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
