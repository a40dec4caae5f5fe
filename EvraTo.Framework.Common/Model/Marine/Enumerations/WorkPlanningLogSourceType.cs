/*
 * Single-member enumeration; Work_Planning is its default, zero value.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum WorkPlanningLogSourceType
    {
        Work_Planning,
    }
}
