namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AdjustStockView.xaml
    /// </summary>
    public partial class AdjustStockView : UserControl
    {
        /// <summary>
        /// Named controls such as GridViewAdjustRob stay null until InitializeComponent loads the
        /// XAML.
        /// </summary>
        public AdjustStockView() { this.InitializeComponent(); }
    }
}
