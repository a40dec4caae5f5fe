using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    /// <summary>
    /// The items an internet-facing service returned.
    /// </summary>
    [DataContract]
    public class InternetResponse<T>
    {
        [DataMember]
        public T Result { get; set; }
    }
}
