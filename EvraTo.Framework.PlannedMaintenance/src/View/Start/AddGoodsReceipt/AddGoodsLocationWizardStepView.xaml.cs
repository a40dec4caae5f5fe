/*
 * Code-behind for a wizard step user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    /// <summary>
    /// Interaction logic for AddGoodsLocationWizardStepView.xaml
    /// </summary>
    public partial class AddGoodsLocationWizardStepView : UserControl
    {
        public AddGoodsLocationWizardStepView()
        {
            // Builds the XAML-declared elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
