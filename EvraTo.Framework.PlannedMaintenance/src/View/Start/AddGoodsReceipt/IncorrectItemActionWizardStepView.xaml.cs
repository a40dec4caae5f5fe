/*
 * WPF user control code-behind; all content comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    public partial class IncorrectItemActionWizardStepView : UserControl
    {
        #region Constructor
        public IncorrectItemActionWizardStepView()
        {
            // Loads the XAML markup; named elements are null before this call.
            InitializeComponent();
        }
        #endregion
    }
}
