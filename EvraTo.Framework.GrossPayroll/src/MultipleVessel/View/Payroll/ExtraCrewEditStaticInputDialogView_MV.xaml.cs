namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExtraCrewEditStaticInputDialogView_MV.xaml
    /// </summary>
    public partial class ExtraCrewEditStaticInputDialogView_MV : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtraCrewEditStaticInputDialogView_MV"/> class.
        /// </summary>
        public ExtraCrewEditStaticInputDialogView_MV()
        {
            // Builds the grid columns and Select/Cancel buttons from the XAML; none of the named
            // elements exist before this call returns.
            this.InitializeComponent();
        }
        #endregion
    }
}
