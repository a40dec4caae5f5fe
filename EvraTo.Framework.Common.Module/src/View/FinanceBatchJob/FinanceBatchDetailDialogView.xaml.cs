namespace EvraTo.Framework.Common.Module.View.FinanceBatchJob
{
    public partial class FinanceBatchDetailDialogView
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new instance of the <see cref="FinanceBatchDetailDialogView"/> class.
        /// </summary>
        public FinanceBatchDetailDialogView()
        {
            // Loads the XAML; the batch detail grids and buttons are null until this call returns.
            this.InitializeComponent();
        }

        #endregion CONSTRUCTORS
    }
}
