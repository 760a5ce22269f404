/*
 * Edits the server settings through a bound SettingInfo and saves them. On load, the saved
 * settings become the DataContext, and the password box and the authorization check box are filled
 * in code. The Default button swaps in default values, and unchecking authorization blanks the
 * user and password. Saving validates first and writes through SettingManager. The server picks up
 * the new values only when it is next started.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CalreVo.Controls
{
    /// <summary>
    /// USetting.xaml 的交互逻辑
    /// </summary>
    public partial class USetting : UserControl
    {
  
        public USetting()
        {
            this.InitializeComponent();

            this.btnSave.Click += BtnSave_Click;
            this.btnDefault.Click += BtnDefault_Click;
            this.Loaded += USetting_Loaded;

            this.chkAuthorized.Unchecked += ChkAuthorized_Unchecked;
        }

        /// <summary>
        /// This field is replaced on load and by Default, and each time it is also set as the
        /// DataContext, so the bindings and Save always use the same instance.
        /// </summary>
        SettingInfo data = new SettingInfo();

        private void BtnDefault_Click(object sender, RoutedEventArgs e)
        {
            // Only the bound fields refresh here; the password box and the check box keep their
            // current state.
            data = SettingManager.Instance.Default();
            this.DataContext = data;
        }

        private void ChkAuthorized_Unchecked(object sender, RoutedEventArgs e)
        {
            data.User = "";
            data.Pwd = "";

            this.txtPwd.Password = "";
            this.txtUser.Text = "";
        }

        private void USetting_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            data = SettingManager.Instance.Load();
            this.DataContext = data;

            // A nonempty stored password is what turns authorization on when the settings load.
            if (!string.IsNullOrEmpty(data.Pwd))
            {
                this.txtPwd.Password = data.Pwd;
                this.chkAuthorized.IsChecked = true;
            }
            else
            {
                this.chkAuthorized.IsChecked = false;
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!data.IsValid)
            {
                MessageBox.Show(data.Error, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The password is read from the box only when authorization is checked. Otherwise
            // data.Pwd keeps what it already holds, which is blank after an uncheck. The length
            // check runs on the trimmed text, so " abcd " counts as 4 characters and is rejected.
            if (this.chkAuthorized.IsChecked == true)
            {
                data.Pwd = this.txtPwd.Password.Trim();

                if (string.IsNullOrEmpty(data.User))
                {
                    MessageBox.Show("请填写用户名!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return ;
                }

                if (string.IsNullOrEmpty(data.Pwd))
                {
                    MessageBox.Show("请填写密码!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                if (data.Pwd.Length < 5 || data.Pwd.Length > 16)
                {
                    MessageBox.Show("密码介于5~16字符!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }

            if (SettingManager.Instance.Save(data))
            {
                MessageBox.Show("保存成功，重启服务生效!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBox.Show("保存失败!", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
