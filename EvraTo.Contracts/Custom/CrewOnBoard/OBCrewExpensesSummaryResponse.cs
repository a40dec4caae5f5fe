/*
 * A serializable per-crew summary row for expenses. It carries name, rank, department, the SasId
 * and SetId values, sign-on and sign-off dates and a leaver flag. These members repeat ones of the
 * same name and type in OBCrewExpensesDetailResponse, except Surname, whose casing differs from
 * SurName there. Every property carries DataMember, so all of them travel under their own names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewExpensesSummaryResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Not nullable, so a missing value deserializes as 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        /// <summary>
        /// Nullable, so a row can leave this unset instead of reporting false.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
    }
}
