/*
 * Data contract for one linked guidance document category, giving its DctId, name and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer
{
    [DataContract]
    public class DocManLinkedGuidanceDocDetailResponse
    {
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
    }
}
