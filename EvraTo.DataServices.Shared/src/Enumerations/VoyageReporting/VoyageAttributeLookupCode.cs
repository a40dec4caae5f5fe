/*
 * A serializable lookup row for voyage attributes: PlkId, title, description and reason, charter
 * wind force and swell fields, and PosId and PlaId links. Every property is a data member, so each
 * goes on the wire; CharterWindForceScale is the only numeric one and is null when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    [DataContract]
    public class VoyageAttributeLookupCode
    {
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string PlkTitle { get; set; }
        [DataMember]
        public string PlkDescription { get; set; }
        [DataMember]
        public string PlkReason { get; set; }
        [DataMember]
        public int? CharterWindForceScale { get; set; }
        [DataMember]
        public string CharterWindForce { get; set; }
        [DataMember]
        public string CharterLengthScale { get; set; }
        [DataMember]
        public string CharterSwellLength { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// Items are typed object, so DataContractSerializer needs known types for any
        /// non-primitive values stored here.
        /// </summary>
        [DataMember]
        public List<object> BadWeatherDetails { get; set; }
    }
}
