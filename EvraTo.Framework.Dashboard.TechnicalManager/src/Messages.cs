/*
 * Declares a public class with no members of its own.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager
{
    public class Messages
    {
    }
}
