using System.Runtime.Serialization;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// One reported position of a vessel's track, with its heading.
    /// </summary>
    [DataContract]
    public class PolestarVesselPosition
    {
        [DataMember]
        public Location Location { get; set; }
        [DataMember]
        public double Angle { get; set; }
    }
}
