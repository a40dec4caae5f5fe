namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    /// <summary>
    /// Messenger tokens the environmental views send and register under.
    /// </summary>
    public static class MessageToken
    {
        public const string SubmitForApprovalToken = "SubmitForApprovalToken";
    }
}
