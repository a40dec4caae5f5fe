using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeAction
    {
    }
}
