/*
 * Carries the paging, sorting and filter criteria for a data request, serialized as a data
 * contract.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace EvraTo.DataServices.Shared.Contracts
{
    [DataContract]
    public class PagedRequest
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int? TotalRecords { get; set; }

        /// <summary>
        /// This property is excluded from both XML and data-contract serialization, so the LLBLGen
        /// sort clauses exist only in process; Sorts is the list that crosses the wire.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public List<ISortClause> SortClauses { get; set; }
        [DataMember]
        public List<SortInfo> Sorts { get; set; }
        [DataMember]
        public FieldValueFilter FieldValueFilter { get; set; }
    }
}
