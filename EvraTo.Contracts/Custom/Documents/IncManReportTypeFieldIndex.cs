/*
 * Single-member enum; IRY_SNAME has underlying value 0.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum IncManReportTypeFieldIndex
    {
        IRY_SNAME,
    }
}
