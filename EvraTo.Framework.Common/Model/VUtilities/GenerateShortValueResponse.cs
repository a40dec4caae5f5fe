/*
 * Returns one string in the lowercase member result, serialized under exactly that name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VUtilities
{
    [DataContract]
    public class GenerateShortValueResponse
    {
        [DataMember]
        public string result { get; set; }
    }
}
