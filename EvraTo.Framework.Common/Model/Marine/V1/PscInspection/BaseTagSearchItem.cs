using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.V1.PscInspection
{
    [DataContract]
    public class BaseTagSearchItem
    {
        [DataMember]
        public decimal? Title { get; set; }
    }
}
