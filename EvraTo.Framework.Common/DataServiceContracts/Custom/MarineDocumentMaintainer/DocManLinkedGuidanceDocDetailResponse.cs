using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer
{
    [DataContract]
    public class DocManLinkedGuidanceDocDetailResponse
    {
    }
}
