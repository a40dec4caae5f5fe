/*
 * Code-behind for a navigation user control with no logic of its own; its constructor only loads
 * the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonMapSpareNavigationView.xaml
    /// </summary>
    public partial class CommonMapSpareNavigationView : UserControl
    {
        public CommonMapSpareNavigationView()
            : base()
        {
            this.InitializeComponent();
        }
    }
}
