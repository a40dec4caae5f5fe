namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Hands the creation hook on to the virtual method that the search request wrappers override.
    /// </summary>
    public partial class SalesInvoiceRequestViewModel
    {
        protected override void OnCreated()
        {
            base.OnCreated();
            OnCreation();
        }

        protected virtual void OnCreation()
        {
        }
    }
}
