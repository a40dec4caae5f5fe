/*
 * Request naming a TableName and one PrimaryKeyValue, with an optional SitId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Common.GlobalConstants
{
    [DataContract]
    public class ManualChangeLogRequest
    {
        /// <summary>
        /// Nullable, so an unset SitId is sent as null rather than 0.
        /// </summary>
        [DataMember]
        public int? SitId { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string PrimaryKeyValue { get; set; }
    }
}
