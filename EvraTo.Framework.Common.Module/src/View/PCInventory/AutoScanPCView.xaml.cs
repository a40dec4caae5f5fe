/*
 * Code-behind for a WPF user control; construction just runs InitializeComponent so the layout
 * declared in its XAML is loaded.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PCInventory
{
    /// <summary>
    /// Interaction logic for AutoScanPCView.xaml
    /// </summary>
    public partial class AutoScanPCView : UserControl
    {
        public AutoScanPCView()
        {
            InitializeComponent();
        }
    }
}
