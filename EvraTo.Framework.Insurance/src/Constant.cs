/*
 * String constants for the insurance module: screen labels, command and message names, a refresh
 * token and an export file-name prefix. Each is a const, so its value is compiled into every
 * assembly that references it, and changing one means rebuilding those assemblies.
 */
namespace EvraTo.Framework.Insurance
{
    public static class Constant
    {
        public const string AddDocument = "AddDocument";
        public const string Save = "Save";
        public const string Add = "Add";
        public const string InsuranceAttachmentUploaded = "InsuranceAttachmentUploaded";
        public const string InsuranceClaimsLabel = "Insurance Claims";
        public const string PrintGeometry = "PrintGeometry";
        public const string InsuranceClaimDetailsLabel = "Insurance Claim Details";
        public const string InsuranceClaimsListLabel = "Insurance Claims List";
        public const string ProcessedInvoices = "Processed Invoices";
        public const string UnprocessedInvoices = "Unprocessed Invoices";
        public const string RefreshInititalScreenToken = "RefreshInititalScreen";
        /// <summary>
        /// The value ends with an underscore, so it is the start of a file name, not a whole one.
        /// </summary>
        public const string InsuranceDetailsExportFile = "InsuranceDetails_";
        public const string InsuranceClaimCostLabel = "Insurance Claim Cost";
    }
}
