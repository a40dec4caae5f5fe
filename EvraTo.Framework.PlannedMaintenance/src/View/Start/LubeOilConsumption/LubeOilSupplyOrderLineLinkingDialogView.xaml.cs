/*
 * Code-behind for a WPF dialog content control; all of its appearance and data binding come from
 * the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilSupplyOrderLineLinkingDialogView.xaml
    /// </summary>
    public partial class LubeOilSupplyOrderLineLinkingDialogView : UserControl
    {
        public LubeOilSupplyOrderLineLinkingDialogView()
        {
            // Runs the generated initialization that instantiates the dialog's XAML elements,
            // without which the dialog body would be empty.
            InitializeComponent();
        }
    }
}
