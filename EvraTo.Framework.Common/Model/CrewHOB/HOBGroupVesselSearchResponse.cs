using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBGroupVesselSearchResponse
    {
    }
}
