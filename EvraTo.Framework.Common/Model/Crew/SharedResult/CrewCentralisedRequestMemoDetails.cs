/*
 * Empty data contract that serializes to an element with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew.SharedResult
{
    [DataContract]
    public class CrewCentralisedRequestMemoDetails
    {
    }
}
