namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Partial to the InvoiceDetailEditEntityResponseViewModel: the changing and changed hooks of the generated setters, and the end of
    /// the initialisation, are handed on to overridable methods for the invoice line editors.
    /// </summary>
    public partial class InvoiceDetailEditEntityResponseViewModel
    {
        #region Extensibility methods.

        protected override void OnInitialised()
        {
            base.OnInitialised();
            AfterInitialized();
        }

        partial void OnIndAmountCurrChanging(ref decimal? value)
        {
            AfterIndAmountCurrChanging(ref value);
        }

        partial void OnIndHasRecoveryLinesChanged()
        {
            AfterIndHasRecoveryLinesChanged();
        }

        protected virtual void AfterInitialized()
        {
        }

        protected virtual void AfterIndAmountCurrChanging(ref decimal? value)
        {
        }

        protected virtual void AfterIndHasRecoveryLinesChanged()
        {
        }

        #endregion
    }
}
