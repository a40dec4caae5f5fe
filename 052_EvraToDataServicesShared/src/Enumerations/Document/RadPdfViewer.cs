using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    [DataContract]
    public class RadPdfViewer
    {
        [DataMember]
        public string CommandDescriptors { get; set; }
        [DataMember]
        public string Document { get; set; }
    }
}
