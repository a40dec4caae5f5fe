using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Custom.Crewing
{
    [DataContract]
    public class InvExclNOSaveResponse
    {
        [DataMember]
        public string IndId { get; set; }
    }
}
