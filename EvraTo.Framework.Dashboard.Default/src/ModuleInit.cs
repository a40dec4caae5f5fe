/*
 * Holds a single public class that has no members or behavior.
 */
namespace EvraTo.Framework.Dashboard.Default
{
    public class ModuleInit
    {
    }
}
