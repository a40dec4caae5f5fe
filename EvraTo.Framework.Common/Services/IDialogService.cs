namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Shows alerts, confirmations, file dialogs and registered views as dialogs.
    /// </summary>
    public partial interface IDialogService
    {
    }
}
