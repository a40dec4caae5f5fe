namespace EvraTo.Framework
{
    /// <summary>
    /// Captions shared by the vessel and voyage lookup views.
    /// </summary>
    public static class ResourceStrings
    {
        public static string lbl_VOYAGE_ACCOUNTING_COMPANY_ID => "Accounting Company ID";
    }
}
