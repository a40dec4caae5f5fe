/*
 * Returns one part from a search. It includes identifiers, name, maker reference, drawing
 * position, unit and quantities. It names the owning component both by ComponentId and as a nested
 * ComponentDetail. It also carries certificate, dangerous-goods and marketplace flags, a pending
 * order count and an estimated price.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PartSearchResponse
    {
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        /// <summary>
        /// Most quantities and flags are nullable so that unknown values stay distinct from 0 or
        /// false.
        /// </summary>
        [DataMember]
        public Nullable<int> RecommendedQuantity { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public Nullable<bool> IsCritical { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// A nested contract that must itself be serializable; nothing ties its content to
        /// ComponentId.
        /// </summary>
        [DataMember]
        public ComponentDetail Component { get; set; }

        [DataMember]
        public Nullable<int> RemainingOnBoard { get; set; }

        [DataMember]
        public Nullable<bool> CertificateRequired { get; set; }

        [DataMember]
        public Nullable<bool> DangerousGoods { get; set; }

        /// <summary>
        /// Not nullable, unlike its neighbours, so an omitted count arrives as 0.
        /// </summary>
        [DataMember]
        public int PendingOrderCount { get; set; }

        /// <summary>
        /// Null means there is no estimate, which is distinct from a price of 0.
        /// </summary>
        [DataMember]
        public Nullable<decimal> EstimatedPrice { get; set; }

        [DataMember]
        public Nullable<bool> IsMarketPlacePart { get; set; }

        [DataMember]
        public Nullable<bool> IsMarketPlaceComponent { get; set; }

        [DataMember]
        public string CatalogItemSourceId { get; set; }

        [DataMember]
        public Nullable<int> MaxReorderLevelQuantity { get; set; }

        [DataMember]
        public string InternalRefNo { get; set; }


    }
}
