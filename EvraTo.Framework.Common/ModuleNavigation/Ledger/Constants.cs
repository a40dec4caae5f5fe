namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// The view names and parameter keys of the Ledger area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The key AccountDescription.
        /// </summary>
        public const string AccountDescription = "AccountDescription";

        /// <summary>
        /// The key AccountType.
        /// </summary>
        public const string AccountType = "AccountType";

        /// <summary>
        /// The key AccountingCompanyDetails.
        /// </summary>
        public const string AccountingCompanyDetails = "AccountingCompanyDetails";

        /// <summary>
        /// The key AddVessPromisedPaymtDateDialogView.
        /// </summary>
        public const string AddVessPromisedPaymtDateDialogView = "AddVessPromisedPaymtDateDialogView";

        /// <summary>
        /// The key AuxDetailRequest.
        /// </summary>
        public const string AuxDetailRequest = "AuxDetailRequest";

        /// <summary>
        /// The key BankFileDetailDialogView.
        /// </summary>
        public const string BankFileDetailDialogView = "BankFileDetailDialogView";

        /// <summary>
        /// The key CreateEntRecurringJournalsDialogView.
        /// </summary>
        public const string CreateEntRecurringJournalsDialogView = "CreateEntRecurringJournalsDialogView";

        /// <summary>
        /// The key EntityGLTransactionModifyAllAuxView.
        /// </summary>
        public const string EntityGLTransactionModifyAllAuxView = "EntityGLTransactionModifyAllAuxView";

        /// <summary>
        /// The key EntityTransactionListDialogView.
        /// </summary>
        public const string EntityTransactionListDialogView = "EntityTransactionListDialogView";

        /// <summary>
        /// The key FundRequestJournalDialogView.
        /// </summary>
        public const string FundRequestJournalDialogView = "FundRequestJournalDialogView";

        /// <summary>
        /// The key Items.
        /// </summary>
        public const string Items = "Items";

        /// <summary>
        /// The key NoOfLines.
        /// </summary>
        public const string NoOfLines = "NoOfLines";

        /// <summary>
        /// The key PostToLedgerDialogView.
        /// </summary>
        public const string PostToLedgerDialogView = "PostToLedgerDialogView";

        /// <summary>
        /// The key SelectedAux.
        /// </summary>
        public const string SelectedAux = "SelectedAux";

        /// <summary>
        /// The key TransactionListDialogView.
        /// </summary>
        public const string TransactionListDialogView = "TransactionListDialogView";

        /// <summary>
        /// The key True.
        /// </summary>
        public const string True = "True";

        /// <summary>
        /// The key VoyageTransListView.
        /// </summary>
        public const string VoyageTransListView = "VoyageTransListView";

        /// <summary>
        /// The key accountingCompany.
        /// </summary>
        public const string accountingCompany = "accountingCompany";

        /// <summary>
        /// The key accountingCompanyLedgerCutoffDate.
        /// </summary>
        public const string accountingCompanyLedgerCutoffDate = "accountingCompanyLedgerCutoffDate";

        /// <summary>
        /// The key alternateRateSuccessfulAction.
        /// </summary>
        public const string alternateRateSuccessfulAction = "alternateRateSuccessfulAction";

        /// <summary>
        /// The key alternatives.
        /// </summary>
        public const string alternatives = "alternatives";

        /// <summary>
        /// The key callingView.
        /// </summary>
        public const string callingView = "callingView";

        /// <summary>
        /// The key dateSavedAction.
        /// </summary>
        public const string dateSavedAction = "dateSavedAction";

        /// <summary>
        /// The key items.
        /// </summary>
        public const string items = "items";

        /// <summary>
        /// The key saveExecutedAction.
        /// </summary>
        public const string saveExecutedAction = "saveExecutedAction";

        /// <summary>
        /// The key splitHeader.
        /// </summary>
        public const string splitHeader = "splitHeader";

        /// <summary>
        /// The key transactionId.
        /// </summary>
        public const string transactionId = "transactionId";

        /// <summary>
        /// The key voucherNumber.
        /// </summary>
        public const string voucherNumber = "voucherNumber";
    }
}
