/*
 * Stand-in for WPFExpress.Controls.IconButton (WPFExpress is served by no registry): a plain
 * button, as CalreVo's XAML uses it.
 */
using System.Windows.Controls;

namespace WPFExpress.Controls
{
    public class IconButton : Button
    {
    }
}
