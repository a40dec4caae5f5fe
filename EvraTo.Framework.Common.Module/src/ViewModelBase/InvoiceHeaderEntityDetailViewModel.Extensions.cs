namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Partial to the InvoiceHeaderEntityDetailViewModel: the changing and changed hooks of the
    /// generated setters are handed on to overridable Before/After methods for the invoice header
    /// editors.
    /// </summary>
    public partial class InvoiceHeaderEntityDetailViewModel
    {
        #region Extensibility methods.

        /// <summary>
        /// A new, empty header has been attached.
        /// </summary>
        protected override void OnCreated()
        {
            base.OnCreated();
            AfterCreation();
        }

        partial void OnCmpIdChanged()
        {
            AfterCmpIdChanged();
        }

        partial void OnCoyIdChanged()
        {
            AfterCoyIdChanged();
        }

        partial void OnCurIdChanging(ref string value)
        {
            BeforeCurIdChanging(ref value);
        }

        partial void OnCurIdChanged()
        {
            AfterCurIdChanged();
        }

        partial void OnInhTotalCurrChanged()
        {
            AfterInhTotalCurrChanged();
        }

        protected virtual void AfterCreation()
        {
        }

        protected virtual void AfterCmpIdChanged()
        {
        }

        protected virtual void AfterCoyIdChanged()
        {
        }

        protected virtual void BeforeCurIdChanging(ref string value)
        {
        }

        protected virtual void AfterCurIdChanged()
        {
        }

        protected virtual void AfterInhTotalCurrChanged()
        {
        }

        #endregion
    }
}
