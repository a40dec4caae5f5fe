/*
 * Empty data contract that serializes to an element with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TravelDetailsSummary
    {
    }
}
