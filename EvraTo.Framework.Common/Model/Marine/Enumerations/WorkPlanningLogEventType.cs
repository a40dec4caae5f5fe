/*
 * Single-member enumeration; Performing_Authority_Changed is its default, zero value.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum WorkPlanningLogEventType
    {
        Performing_Authority_Changed,
    }
}
