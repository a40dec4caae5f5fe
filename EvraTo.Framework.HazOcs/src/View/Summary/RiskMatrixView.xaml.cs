namespace EvraTo.Framework.HazOcs.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RiskMatrixView.xaml
    /// </summary>
    public partial class RiskMatrixView : UserControl
    {
        public RiskMatrixView()
        {
            // Loads the XAML; GridViewRiskMatrix and ButtonClose stay null until this runs.
            this.InitializeComponent();
        }
    }
}
