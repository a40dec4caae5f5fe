/*
 * Carries auxiliary coding values across a data-contract boundary as groups of identifier, display
 * text and short code, plus a company id and a record identifier. Every property is a string
 * marked as a data member, so the data-contract serializer writes all of them. Clone gives callers
 * a separate copy, and GeneralLedgerVoucherAccount.Clone relies on it so that each copied voucher
 * account holds its own auxiliary object.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Serializable lets other serializers handle the type as well. Because DataContract is also
    /// present, the data-contract serializer takes only the DataMember properties.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AuxiliaryDetail
    {
        [DataMember]
        public string ClaimsId { get; set; }
        [DataMember]
        public string ClaimsDescription { get; set; }
        [DataMember]
        public string ClaimsShortCode { get; set; }
        /// <summary>
        /// Crew rank, general 1, general 3, nationality, seasonal and vessel management come as id
        /// and text only. The claims group and every group from the entity vessel onward also carry
        /// a short code.
        /// </summary>
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string CrewRankDescription { get; set; }
        [DataMember]
        public string General1Id { get; set; }
        [DataMember]
        public string General1Description { get; set; }
        [DataMember]
        public string General3Id { get; set; }
        [DataMember]
        public string General3Description { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string SeasonalId { get; set; }
        [DataMember]
        public string SeasonalDescription { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        /// <summary>
        /// From the vessel group on, the text member is called Name rather than Description.
        /// </summary>
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string EntityVesselId { get; set; }
        [DataMember]
        public string EntityVesselName { get; set; }
        [DataMember]
        public string EntityVesselShortCode { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string EmployeeId { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public string EmployeeShortCode { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public string ProjectShortCode { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string GroupShortCode { get; set; }
        [DataMember]
        public string ExpenseId { get; set; }
        [DataMember]
        public string ExpenseName { get; set; }
        [DataMember]
        public string ExpenseShortCode { get; set; }
        [DataMember]
        public string Aux7Id { get; set; }
        [DataMember]
        public string Aux7Name { get; set; }
        [DataMember]
        public string Aux7ShortCode { get; set; }
        [DataMember]
        public string Aux8Id { get; set; }
        [DataMember]
        public string Aux8Name { get; set; }
        [DataMember]
        public string Aux8ShortCode { get; set; }
        [DataMember]
        public string Aux9Id { get; set; }
        [DataMember]
        public string Aux9Name { get; set; }
        [DataMember]
        public string Aux9ShortCode { get; set; }
        [DataMember]
        public string Hfmc1Id { get; set; }
        [DataMember]
        public string Hfmc1Name { get; set; }
        [DataMember]
        public string Hfmc1ShortCode { get; set; }
        [DataMember]
        public string Hfmc3Id { get; set; }
        [DataMember]
        public string Hfmc3Name { get; set; }
        [DataMember]
        public string Hfmc3ShortCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }

        /// <summary>
        /// Returns a shallow copy made by MemberwiseClone. Every property is an immutable string,
        /// so setting a property on the copy leaves the original unchanged and no deeper copy is
        /// needed. For example, clone a detail whose ProjectId is "P1" and set the copy's ProjectId
        /// to "P2": the original still reads "P1". A mutable reference-type property added later
        /// would be shared between both objects.
        /// </summary>
        public AuxiliaryDetail Clone()
        {
            AuxiliaryDetail i = new AuxiliaryDetail();
            i = (AuxiliaryDetail)this.MemberwiseClone();
            return i;

        }
        /// <summary>
        /// RecordIdentifier is declared after Clone, but it is still a data member and Clone copies
        /// it like the rest.
        /// </summary>
        [DataMember]
        public string RecordIdentifier { get; set; }
    }
}
