/*
 * Returns one master table mapping entry: its Identifier, its Description and two decimal sequence
 * numbers.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class MasterTableMappingResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public decimal RankSequenceNumber { get; set; }
        [DataMember]
        public decimal RankCategorySequenceNumber { get; set; }
        /// <summary>
        /// TableName and ModuleName are nullable here, unlike in MasterTableMappingRequest, so a
        /// response row may leave them null.
        /// </summary>
        [DataMember]
        public MasterMappingTablesEnum? TableName { get; set; }
        [DataMember]
        public MasterTableMappingModule? ModuleName { get; set; }
    }
}
