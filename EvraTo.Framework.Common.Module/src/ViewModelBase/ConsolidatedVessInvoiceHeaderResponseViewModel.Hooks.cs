namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Hands the property change hooks on to virtual methods that the vessel invoice header
    /// wrappers override.
    /// </summary>
    public partial class ConsolidatedVessInvoiceHeaderResponseViewModel
    {
        partial void OnAttributeChanged()
        {
            AfterAttributeChanged();
        }

        partial void OnCurrencyIdChanged()
        {
            AfterCurrencyIdChanged();
        }

        partial void OnInvoiceDateChanged()
        {
            AfterInvoiceDateChanged();
        }

        public virtual void AfterAttributeChanged()
        {
        }

        protected virtual void AfterCurrencyIdChanged()
        {
        }

        protected virtual void AfterInvoiceDateChanged()
        {
        }
    }
}
