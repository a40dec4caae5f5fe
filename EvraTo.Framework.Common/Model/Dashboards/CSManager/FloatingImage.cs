using System.Runtime.Serialization;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Model.Dashboards.CSManager
{
    [DataContract]
    public class FloatingImage
    {
        [DataMember]
        public double Height { get; set; }
        [DataMember]
        public ImageSource ImageSource { get; set; }
        [DataMember]
        public double Width { get; set; }
    }
}
