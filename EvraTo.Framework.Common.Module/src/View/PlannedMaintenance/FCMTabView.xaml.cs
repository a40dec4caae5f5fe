/*
 * Code-behind for a WPF user control; construction only loads its XAML layout.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class FCMTabView : UserControl
    {
        public FCMTabView()
        {
            InitializeComponent();
        }
    }
}
