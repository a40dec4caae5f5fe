using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ML
{
    [DataContract]
    public class FileUploadLabelRequest
    {
    }
}
