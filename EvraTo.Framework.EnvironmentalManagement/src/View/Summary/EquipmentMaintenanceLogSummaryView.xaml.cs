/*
 * A WPF user control with no logic of its own, whose constructor builds its visual tree from the
 * matching XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EquipmentMaintenanceLogSummaryView.xaml
    /// </summary>
    public partial class EquipmentMaintenanceLogSummaryView : UserControl
    {
        #region Public Constructor

        public EquipmentMaintenanceLogSummaryView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
