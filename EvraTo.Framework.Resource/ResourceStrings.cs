namespace EvraTo.Framework
{
    /// <summary>
    /// Texts the lookup views set from code behind.
    /// </summary>
    public static class ResourceStrings
    {
        public static string lbl_VOYAGE_ACCOUNTING_COMPANY_ID => "Accounting Company ID";
    }
}
