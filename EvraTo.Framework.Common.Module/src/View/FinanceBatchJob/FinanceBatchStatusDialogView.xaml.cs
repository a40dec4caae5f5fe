namespace EvraTo.Framework.Common.Module.View.FinanceBatchJob
{
    public partial class FinanceBatchStatusDialogView
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new instance of the <see cref="FinanceBatchStatusDialogView"/> class.
        /// </summary>
        public FinanceBatchStatusDialogView()
        {
            // Loads the XAML; the toolbar, date pickers and batch grid are null until this call
            // returns.
            this.InitializeComponent();
        }

        #endregion CONSTRUCTORS
    }
}
