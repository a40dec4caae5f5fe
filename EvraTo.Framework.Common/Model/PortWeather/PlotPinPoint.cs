/*
 * One pin for a Telerik map, holding a Location, tooltip text, a fill colour, three noon report
 * colour strings and an untyped Tag.
 */
using System.Runtime.Serialization;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class PlotPinPoint
    {
        [DataMember]
        public Location Location { get; set; }
        [DataMember]
        public string ToolTip { get; set; }
        [DataMember]
        public string FillColour { get; set; }
        [DataMember]
        public string NoonReportConsumptionColour { get; set; }
        [DataMember]
        public string NoonReportSpeedColour { get; set; }
        [DataMember]
        public string NoonReportWeatherColour { get; set; }
        /// <summary>
        /// Typed as object, so a data contract serializer can write it only when its runtime type
        /// is a primitive or a declared known type; otherwise serialization throws.
        /// </summary>
        [DataMember]
        public object Tag { get; set; }
    }
}
