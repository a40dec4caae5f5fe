/*
 * Single-member enum; VTY_SNAME has underlying value 0.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum VestypeFieldIndex
    {
        VTY_SNAME,
    }
}
