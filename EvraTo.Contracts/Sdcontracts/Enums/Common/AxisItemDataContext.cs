using System.Runtime.Serialization;

namespace Sdcontracts.Enums.Common
{
    [DataContract]
    public class AxisItemDataContext
    {
        [DataMember]
        public string Item { get; set; }
    }
}
