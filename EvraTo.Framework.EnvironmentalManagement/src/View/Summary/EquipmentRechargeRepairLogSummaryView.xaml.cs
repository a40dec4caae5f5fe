/*
 * A WPF user control whose code-behind does nothing beyond loading the layout declared in its
 * XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EquipmentRechargeRepairLogSummaryView.xaml
    /// </summary>
    public partial class EquipmentRechargeRepairLogSummaryView : UserControl
    {
        #region Public Constructor

        public EquipmentRechargeRepairLogSummaryView()
        {
            // Loads the XAML layout and connects named elements, so it must stay first in the
            // constructor.
            this.InitializeComponent();
        }

        #endregion
    }
}
