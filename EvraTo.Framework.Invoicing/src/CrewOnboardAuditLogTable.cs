namespace EvraTo.Framework.Invoicing
{
    /// <summary>
    /// The onboard crew tables whose audit logs the invoicing views read, as the source table names the
    /// audit log requests carry.
    /// </summary>
    public static class CrewOnboardAuditLogTable
    {
        public const string CashAccountApprovalHeader = "CashAccountApprovalHeader";
    }
}
