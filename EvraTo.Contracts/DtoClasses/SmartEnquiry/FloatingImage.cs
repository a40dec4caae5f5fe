using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.SmartEnquiry
{
    [DataContract]
    public class FloatingImage
    {
        [DataMember]
        public double Height { get; set; }
        [DataMember]
        public string ImageSource { get; set; }
        [DataMember]
        public double Width { get; set; }
    }
}
