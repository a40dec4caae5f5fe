/*
 * Lists cloud document categories, each tagged through EnumValueData with a Name and a KeyValue
 * string kept apart from its implicit number.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Cloud Document Category.
    /// </summary>
    public enum CloudDocumentCategory
    {
        /// <summary>
        /// The Name text differs from the member name here, and members take implicit values 0, 1
        /// and 2.
        /// </summary>
        [EnumValueData(Name="CRWPersonalDetails", KeyValue = "GLAS00000101")]
        CrewPersonalDetails,
        [EnumValueData(Name = "CRWSrvDetail", KeyValue = "GLAS00000096")]
        CRWSrvDetail,
        [EnumValueData(Name = "JSA_JobDetailExtension", KeyValue = "GLAS00000152")]
        JSA_JobDetailExtension
    }
}
