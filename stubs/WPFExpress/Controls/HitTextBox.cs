/*
 * Stand-in for WPFExpress.Controls.HitTextBox (WPFExpress is served by no registry): a plain
 * text box, as CalreVo's XAML uses it.
 */
using System.Windows.Controls;

namespace WPFExpress.Controls
{
    public class HitTextBox : TextBox
    {
    }
}
