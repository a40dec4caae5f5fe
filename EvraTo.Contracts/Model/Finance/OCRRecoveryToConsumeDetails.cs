/*
 * Four string data members. The class is declared in EvraTo.Framework.Common.Model.Finance, so
 * callers import that namespace, not one matching its folder.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class OCRRecoveryToConsumeDetails
    {
        [DataMember]
        public string FcrAction { get; set; }
        [DataMember]
        public string FcrId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
