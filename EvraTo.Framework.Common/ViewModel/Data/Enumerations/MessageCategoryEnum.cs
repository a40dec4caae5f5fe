namespace EvraTo.Framework.Common.ViewModel.Data.Enumerations
{
    /// <summary>
    /// The area a chat message belongs to.
    /// </summary>
    public enum MessageCategoryEnum
    {
        Accounts,
        AccountReceivable,
        AccountsEntityInvoice,
        InspectionPlanner,
        JSA
    }
}
