/*
 * Names a module, a master table and an Identifier in one request. ModuleName and TableName are
 * non-nullable enums, so when not set they hold the enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class MasterTableMappingRequest
    {
        [DataMember]
        public MasterTableMappingModule ModuleName { get; set; }
        [DataMember]
        public MasterMappingTablesEnum TableName { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
