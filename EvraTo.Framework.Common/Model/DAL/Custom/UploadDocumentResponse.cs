using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DAL.Custom
{
    [DataContract]
    public class UploadDocumentResponse
    {
    }
}
