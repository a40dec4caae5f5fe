/*
 * Holds two nested enums inside a static class, with no explicit values, so each member equals its
 * position counting from zero.
 */
namespace EvraTo.Framework.Common.Module.Model
{
    public static class Enums
    {
        public enum InspectionSubSectionAttribute
        {
            /// <summary>
            /// Here NOTAPPLICABLEFORVESSEL is 0 and PerformanceIndex is 1, so reordering the
            /// members changes their numbers.
            /// </summary>
            NOTAPPLICABLEFORVESSEL,
            PerformanceIndex
        }

        public enum InspectionAttributeSearchParam
        {
            SECIDNONECODE,
            SUBSECIDNONECODE
        }
    }
}
