using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared
{
    [DataContract]
    public class DirectQueryFilter
    {
    }
}
