/*
 * One comment in a task breakdown's comment history, carried as a data contract with the
 * commenter's first and last name and a nullable creation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMOCTaskBreakDownCommentHistory
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// This is a nullable Guid, so an entry can travel with no row identifier.
        /// </summary>
        [DataMember]
        public Guid? RowIdentifier { get; set; }
    }
}
