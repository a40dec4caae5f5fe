/*
 * Appraisal template kinds, where only the first five members carry EnumValueData, so Name and
 * KeyValue exist only for values 0 to 4.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Crew Appraisal Template.
    /// </summary>
    public enum CrewAppraisalTemplate
    {
        [EnumValueData(Name = "OfficerTemplate", KeyValue = "GLAS00000009")]
        OfficerTemplate = 0,

        [EnumValueData(Name = "RatingTemplate", KeyValue = "GLAS00000010")]
        RatingTemplate = 1,

        [EnumValueData(Name = "Third Party Appraisal", KeyValue = "GLAS00000011")]
        ThirdPartyAppraisal = 2,

        /// <summary>
        /// KeyValue jumps from GLAS00000011 to GLAS00000013, so key codes can't be derived from the
        /// numeric value.
        /// </summary>
        [EnumValueData(Name = "VMS 3 Officer - New", KeyValue = "GLAS00000013")]
        OfficerTemplateNew = 3,

        [EnumValueData(Name = "VMS 3 Rating - New", KeyValue = "GLAS00000014")]
        RatingTemplateNew = 4,
        /// <summary>
        /// From here on members have no EnumValueData, so values 5 to 8 carry no Name or KeyValue.
        /// </summary>
        MSOC = 5,
        NewShipAssignedTemplate = 6,
        NewTemplate = 7,
        VSOC = 8,
    }
}
