/*
 * Describes a warehouse for transfer between services: its identity, postal address, contact
 * details and location, along with order counts grouped by status. Location is held twice, once as
 * degree, minute and indicator parts and once as a single latitude and longitude pair. No logic
 * here keeps the two forms consistent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class WarehouseDetails
    {
        #region Public Properties

        [DataMember]
        public string WarehouseId { get; set; }

        [DataMember]
        public string WarehouseName { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Town { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string Country { get; set; }

        /// <summary>
        /// Carried alongside the Country text; this type does not check that the two match.
        /// </summary>
        [DataMember]
        public string CountryId { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Telephone { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Website { get; set; }

        /// <summary>
        /// Null unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<OrderCountDetail> StatuswiseOrderCount { get; set; }

        /// <summary>
        /// The coordinate parts are nullable, so a warehouse with no recorded location leaves them
        /// unset.
        /// </summary>
        [DataMember]
        public double? LatitudeDegree { get; set; }

        [DataMember]
        public double? LatitudeMin { get; set; }

        [DataMember]
        public string LatitudeIndicator { get; set; }

        [DataMember]
        public double? LongitudeDegree { get; set; }

        [DataMember]
        public double? LongitudeMin { get; set; }

        [DataMember]
        public string LongitudeIndicator { get; set; }

        /// <summary>
        /// Set independently of the degree, minute and indicator fields; nothing here derives
        /// either form from the other.
        /// </summary>
        [DataMember]
        public double? Latitude { get; set; }

        [DataMember]
        public double? Longitude { get; set; }

        #endregion
    }
}
