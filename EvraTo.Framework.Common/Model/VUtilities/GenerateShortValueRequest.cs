using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VUtilities
{
    [DataContract]
    public class GenerateShortValueRequest<T>
    {
        [DataMember]
        public decimal? value { get; set; }
    }
}
