namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ImportAddExtraAllotmentsValidationsDialogView_MV.xaml
    /// </summary>
    public partial class ImportAddExtraAllotmentsValidationsDialogView_MV : UserControl
    {
        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportAddExtraAllotmentsValidationsDialogView_MV"/> class.
        /// </summary>
        public ImportAddExtraAllotmentsValidationsDialogView_MV()
        {
            // Builds the colour legend, note text and crew grid from the XAML; the red and orange
            // swatches pair with the "No Contract" and "Multiple Contracts" labels.
            this.InitializeComponent();
        }
        #endregion
    }
}
