/*
 * Serializes as an empty data contract because it declares no data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class ProcessedExperienceResponse
    {
    }
}
