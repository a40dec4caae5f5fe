/*
 * WPF user control code-behind whose only work is loading its markup layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PostponeWO
{
    /// <summary>
    /// Interaction logic for RoundsPostponeDialogView.xaml
    /// </summary>
    public partial class RoundsPostponeDialogView : UserControl
    {
        public RoundsPostponeDialogView()
        {
            // Builds the element tree before any named element can be used.
            InitializeComponent();
        }
    }
}
