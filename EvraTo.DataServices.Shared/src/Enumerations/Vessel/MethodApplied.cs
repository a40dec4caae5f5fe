/*
 * Chemical, the only member, is 0, so every default value is Chemical.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MethodApplied
    {
        Chemical,
    }
}
