using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class SeaRoutesGeometry
    {
        /// <summary>
        /// Route points as [longitude, latitude] pairs.
        /// </summary>
        [DataMember]
        public List<List<double>> coordinates { get; set; }
    }
}
