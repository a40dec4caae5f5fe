/*
 * Declares an empty data contract type with no serialized members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ScheduleActivitiesDetail
    {
    }
}
