namespace EvraTo.Framework.Common.Model
{
    public enum DocumentDownloadServiceMethod
    {
        ENT_SALES_LEDGER_DOCUMENT,
        Custom,
        Invoice,
        Invoice_And_CashAccount,
    }
}
