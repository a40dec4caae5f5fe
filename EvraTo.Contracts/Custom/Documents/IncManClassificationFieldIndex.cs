/*
 * Single-member enum; ICL_SNAME has underlying value 0.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum IncManClassificationFieldIndex
    {
        ICL_SNAME,
    }
}
