/*
 * Code-behind for a WPF user control that adds nothing beyond loading, in its constructor, the
 * XAML markup declared alongside it.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
    /// <summary>
    /// Interaction logic for CommonAddPortCallActivityView.xaml
    /// </summary>
    public partial class CommonAddPortCallActivityView : UserControl
    {
        public CommonAddPortCallActivityView()
        {
            InitializeComponent();
        }
    }
}
