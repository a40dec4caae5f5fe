/*
 * WPF user control whose code-behind adds no behaviour: its constructor only loads the layout
 * declared in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilMappedConsumablesDialogView.xaml
    /// </summary>
    public partial class LubeOilMappedConsumablesDialogView : UserControl
    {
        public LubeOilMappedConsumablesDialogView()
        {
            // Builds the content declared in XAML; until it runs, the control's named elements are
            // still null.
            InitializeComponent();
        }
    }
}
