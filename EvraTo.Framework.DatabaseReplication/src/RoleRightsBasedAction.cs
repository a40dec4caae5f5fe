/*
 * Holds two GUID-format strings as const fields, which the compiler copies into each referencing
 * assembly.
 */
namespace EvraTo.Framework.DatabaseReplication
{
    public class RoleRightsBasedAction
    {
        public const string ImportPackageRequest = "25EFAA95-0F11-4876-A6DC-3C72A164A925";
        public const string ExportPackageRequest = "CEA59FA9-522C-4C68-BE8B-D50B5283A0BA";
    }
}
