/*
 * Two-member enum: IMR_DATE is 0 and IMR_DATE_REP is 1, so inserting members shifts these values.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum IncManReportFieldIndex
    {
        IMR_DATE,
        IMR_DATE_REP,
    }
}
