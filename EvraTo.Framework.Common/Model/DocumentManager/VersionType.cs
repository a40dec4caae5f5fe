/*
 * MajorVersion is 0 and MinorVersion is 1 by position, so reordering the members shifts their
 * numbers.
 */
namespace EvraTo.Framework.Common.Model.DocumentManager
{
    public enum VersionType
    {
        MajorVersion,
        MinorVersion,
    }
}
