/*
 * Describes one vessel database in a list: its ids, vessel name and database type, status as id,
 * short code and name, its creator, a nullable created date, and the database name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class VesDatabaseMaintainerListDetailResponse
    {
        /// <summary>
        /// The underscored names serialize as written, so VDD_ID and Ves_Id are the wire names.
        /// </summary>
        [DataMember]
        public string VDD_ID { get; set; }
        [DataMember]
        public string Ves_Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DatabaseTypeId { get; set; }
        [DataMember]
        public string DatabaseType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string CreatedById { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string VddDatabaseName { get; set; }
    }
}
