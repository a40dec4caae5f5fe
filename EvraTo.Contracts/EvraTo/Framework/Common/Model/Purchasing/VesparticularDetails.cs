/*
 * Details of one vessel particular as a data contract, with a list of its catalogue mappings and a
 * nullable warranty end date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesparticularDetails
    {
        /// <summary>
        /// This list is null unless set, because there is no initializer, so check it before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<VesParticularCatalogueMapping> VesParticularCatalogueMappings { get; set; }
        [DataMember]
        public string PtrName { get; set; }
        [DataMember]
        public string PtrType { get; set; }
        [DataMember]
        public string PtrSerNo { get; set; }
        [DataMember]
        public string PtrDetails { get; set; }
        [DataMember]
        public string PpmmakerCmpName { get; set; }
        /// <summary>
        /// This is nullable, so a particular with no warranty date carries null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? PtrWarrantyEndDate { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PptType { get; set; }
        [DataMember]
        public string MlaName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
    }
}
