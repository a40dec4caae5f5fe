/*
 * Code-behind for a WPF user control with no logic beyond building its XAML-defined content in the
 * constructor.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// BulkSpareImportBeyondMaxLengthView
    /// </summary>
    public partial class BulkSpareImportBeyondMaxLengthView : System.Windows.Controls.UserControl
    {
        public BulkSpareImportBeyondMaxLengthView()
        {
            InitializeComponent();
        }
    }
}
