/*
 * Account auxiliary settings record that combines identifiers, descriptive text, a set of byte?
 * auxiliary values and a matching set of bool enabled flags. It has no logic, so nothing here ties
 * a flag such as IsVesselEnabled to its value VesselAux. Any consistency between the two is kept
 * only by the code that fills the object.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class AcccompanyAuxMain
    {
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// Each byte? holds 0 to 255 or is null when absent, and null and 0 stay distinct values
        /// after serialization.
        /// </summary>
        [DataMember]
        public byte? AcaHfmc1 { get; set; }
        [DataMember]
        public byte? AcaHfmc3 { get; set; }
        [DataMember]
        public byte? Aux7 { get; set; }
        [DataMember]
        public byte? Aux8 { get; set; }
        [DataMember]
        public byte? Aux9 { get; set; }
        [DataMember]
        public byte? DepartmentAux { get; set; }
        [DataMember]
        public byte? EmployeeAux { get; set; }
        [DataMember]
        public byte? ExpenseAux { get; set; }
        [DataMember]
        public byte? GroupCoyAux { get; set; }
        [DataMember]
        public byte? ProjectAux { get; set; }
        [DataMember]
        public byte? VesselAux { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CrewServiceTypeDesc { get; set; }
        [DataMember]
        public string FcsId { get; set; }
        [DataMember]
        public string AcaId { get; set; }
        /// <summary>
        /// Nullable int and float, so a missing useful life or depreciation rate stays null rather
        /// than becoming 0.
        /// </summary>
        [DataMember]
        public int? AcaUsefulLife { get; set; }
        [DataMember]
        public float? DepreciationRate { get; set; }
        [DataMember]
        public byte? FixedAsset { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        /// <summary>
        /// Non-nullable bools default to false, so a payload that omits a flag reads the same as
        /// one that sets it to false.
        /// </summary>
        [DataMember]
        public bool IsVesselEnabled { get; set; }
        [DataMember]
        public bool IsDepartmentEnabled { get; set; }
        [DataMember]
        public bool IsEmployeeEnabled { get; set; }
        [DataMember]
        public bool IsProjectEnabled { get; set; }
        [DataMember]
        public bool IsGroupCoyEnabled { get; set; }
        [DataMember]
        public bool IsExpenseEnabled { get; set; }
        [DataMember]
        public bool IsAux7Enabled { get; set; }
        [DataMember]
        public bool IsAux8Enabled { get; set; }
        [DataMember]
        public bool IsAux9Enabled { get; set; }
        [DataMember]
        public bool IsFixedAssetEnabled { get; set; }
        [DataMember]
        public bool IsDepreciationRateEnabled { get; set; }
        [DataMember]
        public string ChdCurrType { get; set; }
        [DataMember]
        public bool IsBankAccount { get; set; }
    }
}
