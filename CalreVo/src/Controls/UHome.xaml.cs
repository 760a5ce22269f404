/*
 * Runs an RTSP live server from the saved settings and channel list, and shows its connected
 * clients and per-stream counts in two grids. Start loads the settings, sets up the server, adds
 * each channel as a media stream, installs the two callbacks and starts the server. Stop stops it
 * and empties both grids. The callbacks update the bound collections through the grids'
 * dispatcher. Start reads the settings every time, so saved changes take effect on the next start.
 */
using RLSDK;
using CalreVo.Entitys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static CalreVo.SettingManager;

namespace CalreVo.Controls
{
    /// <summary>
    /// UHome.xaml 的交互逻辑
    /// </summary>
    public partial class UHome : UserControl
    {
        /// <summary>
        /// The callback delegates are created once and kept in fields, so the same instances stay
        /// referenced for as long as the server may call them.
        /// </summary>
        RtspLiveServer.ClientOnOffCallBack clientOnOffHandler = null;
        RtspLiveServer.ClientTickCallBack clientTickHandler = null;

        /// <summary>
        /// These collections are the grids' ItemsSource, so they are changed only on the UI thread,
        /// which is why the callbacks go through the dispatcher.
        /// </summary>
        ObservableCollection<ChannelTick> channels = new ObservableCollection<ChannelTick>();
        ObservableCollection<ClientInfo> clients = new ObservableCollection<ClientInfo>();

        public UHome()
        {
            this.InitializeComponent();

            this.btnStart.Click += BtnStart_Click;
            this.btnStop.Click += BtnStop_Click;

            this.dgChannel.ItemsSource = channels;
            this.dgClient.ItemsSource = clients;

            this.clientOnOffHandler = new RtspLiveServer.ClientOnOffCallBack(clientOnOffCallBack);
            this.clientTickHandler = new RtspLiveServer.ClientTickCallBack(clientTickCallBack);
        }

        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {
            Start();
        }

        public void Start()
        {
            // The code treats a status of 0 as running, since it enables Stop on 0 after starting,
            // so calling Start while the server runs does nothing.
            if (RtspLiveServer.RLS_Status() == 0)
                return;

            SettingInfo info = SettingManager.Instance.Load();
            if (info == null)
            {
                MessageBox.Show("加载配置文件失败!", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The packet size is stored in kilobytes and passed in bytes, so 64 becomes 65536.
            uint packetSize = info.PacketSize * 1024;
            RtspLiveServer.RLS_Init(info.Port, packetSize, info.User, info.Pwd);

            foreach (var item in ChannelManager.Instance.Load())
            {
                RtspLiveServer.RLS_AddMedia2(item.Rtsp, item.Name, info.VideoBitrate, info.AudioBitrate,false);
            }

            RtspLiveServer.RLS_SetClientOnOffCallBack(this.clientOnOffHandler);
            RtspLiveServer.RLS_SetClientTickCallBack(this.clientTickHandler);
            RtspLiveServer.RLS_Start();
            // Success is judged only by the status after starting; on failure the buttons stay as
            // they were.
            if (RtspLiveServer.RLS_Status() == 0)
            {
                this.btnStart.IsEnabled = false;
                this.btnStop.IsEnabled = true;
            }
            else
            {
                MessageBox.Show("启动失败!", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            RtspLiveServer.RLS_Stop();

            this.channels.Clear();
            this.clients.Clear();

            this.btnStart.IsEnabled = true;
            this.btnStop.IsEnabled = false;
        }

        private void clientOnOffCallBack(RtspLiveServer.RLS_CLIENT_INFO info)
        {
            try
            {
                this.dgClient.Dispatcher.Invoke(new Action<RtspLiveServer.RLS_CLIENT_INFO>(x =>
                {
                    // Status 1 adds a row stamped with the local time. Any other status removes
                    // the first row with the same IP and port. A pair that connected twice keeps
                    // one row after one disconnect, and an unknown pair is ignored.
                    if (x.status == 1)
                    {
                        var newitem = new ClientInfo();
                        newitem.IP = x.ip;
                        newitem.Port = x.port;
                        newitem.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        this.clients.Add(newitem);
                    }
                    else
                    {
                        var item = this.clients.FirstOrDefault(a => a.IP == x.ip && a.Port == x.port);
                        if (item != null)
                        {
                            this.clients.Remove(item);
                        }
                    }
                }), info);
            }
            catch (Exception)
            {

            }
        }

        private void clientTickCallBack(string streamName, uint count)
        {
            try
            {
                // The lambda's own parameters are unused; it reads the captured streamName and
                // count instead.
                this.dgChannel.Dispatcher.Invoke(new Action<string, uint>((x, y) =>
                {
                    var channel = this.channels.FirstOrDefault(a => a.Name == streamName);
                    if (channel != null)
                    {
                        // A nonzero count updates the existing row in place, and a zero count
                        // removes it. A name not yet listed is added with whatever count arrives,
                        // including 0.
                        if (count != 0)
                        {
                            channel.Count = count;
                        }
                        else
                        {
                            this.channels.Remove(channel);
                        }
                    }
                    else
                    {
                        channel = new ChannelTick();
                        channel.Name = streamName;
                        channel.Count = count;
                        this.channels.Add(channel);
                    }
                }), streamName, count);
            }
            catch (Exception)
            {

            }
        }
    }
}
