using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class OfficeMOCAttributeDetail
    {
    }
}
