using System.Runtime.Serialization;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class MapLine
    {
        [DataMember]
        public string Tag { get; set; }
        [DataMember]
        public string Point1 { get; set; }
        [DataMember]
        public string Point2 { get; set; }
        [DataMember]
        public SolidColorBrush Stroke { get; set; }
        [DataMember]
        public int StrokeThickness { get; set; }
        [DataMember]
        public string ToolTip { get; set; }
        [DataMember]
        public string StrokeDashArray { get; set; }
    }
}
