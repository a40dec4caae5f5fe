/*
 * Single-member enum; VES_NAME has underlying value 0.
 */
namespace EvraTo.Contracts.Custom.Documents
{
    public enum VesselFieldIndex
    {
        VES_NAME,
    }
}
