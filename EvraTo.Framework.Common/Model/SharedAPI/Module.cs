using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class Module
    {
        [DataMember]
        public string ModuleName { get; set; }
    }
}
