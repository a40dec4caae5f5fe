/*
 * Serializable outcome that holds an error message and a success flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class APIResultResponse
    {
        [DataMember]
        public string errorMessage { get; set; }
        [DataMember]
        public bool isSuccess { get; set; }
    }
}
