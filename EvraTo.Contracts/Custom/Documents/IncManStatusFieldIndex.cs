/*
 * Single-member enum; IST_SNAME has underlying value 0.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum IncManStatusFieldIndex
    {
        IST_SNAME,
    }
}
