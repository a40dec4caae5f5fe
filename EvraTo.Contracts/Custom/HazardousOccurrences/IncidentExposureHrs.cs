/*
 * An empty data contract that serializes as an element with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentExposureHrs
    {
    }
}
