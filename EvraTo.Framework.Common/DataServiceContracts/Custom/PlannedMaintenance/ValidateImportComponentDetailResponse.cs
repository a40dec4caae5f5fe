/*
 * Response contract reporting validation outcomes for one imported component. Members named ending
 * in ErrorMsg hold message strings, members named ending in Deleted or DoesNotExist hold bool
 * flags, and four leading strings hold descriptive values. A consumer can tell a row has problems
 * only by checking every message for null and every flag for true.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ValidateImportComponentDetailResponse
    {
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string AlternateNameMaxLengthErrorMsg { get; set; }
        [DataMember]
        public string AlternativeNumberMaxLengthErrorMsg { get; set; }
        [DataMember]
        public string ClassCodeMaxLengthErrorMsg { get; set; }
        [DataMember]
        public string ClassSocietyMaxLengthErrorMsg { get; set; }
        [DataMember]
        public string ComponentAlreadyExistsErrorMsg { get; set; }
        [DataMember]
        public string ComponentNameMaxLengthErrorMsg { get; set; }
        /// <summary>
        /// Each bool reads as false when omitted, which looks the same as a check that passed.
        /// </summary>
        [DataMember]
        public bool EdtIdDeleted { get; set; }
        [DataMember]
        public bool EdtIdDoesNotExist { get; set; }
        [DataMember]
        public string EquipmentClassNameMaxLengthErrorMsg { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset value reads as 0.
        /// </summary>
        [DataMember]
        public int IdentityNumber { get; set; }
        [DataMember]
        public bool MakerIdDeleted { get; set; }
        [DataMember]
        public bool MakerIdDoesNotExist { get; set; }
        [DataMember]
        public bool ModelIdDeleted { get; set; }
        [DataMember]
        public bool ModelIdDoesNotExist { get; set; }
        /// <summary>
        /// Unlike the three identifiers above, this one has only a does-not-exist flag and no
        /// deleted flag.
        /// </summary>
        [DataMember]
        public bool PgrIdDoesNotExist { get; set; }
        [DataMember]
        public string PositionMaxLengthErrorMsg { get; set; }
        [DataMember]
        public string SerialNumberMaxLengthErrorMsg { get; set; }
    }
}
