/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;

namespace EvraTo.Framework.PlannedMaintenance.View.Start
{
    public partial class SideFilterView : UserControl
    {
        public SideFilterView() => this.InitializeComponent();
    }
}
