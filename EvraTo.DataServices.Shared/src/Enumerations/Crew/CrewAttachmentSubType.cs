/*
 * Sub-types of crew attachments, numbered 0 to 2, each tagged with a display Name and a KeyValue
 * code.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for CrewAttachmentSubType    
    /// </summary>
    public enum CrewAttachmentSubType
    {
        [EnumValueData(Name = "Travel", KeyValue = "GLAS00000001")]
        Travel = 0,

        /// <summary>
        /// Name text differs from the member name; for example, LetterOfGuarantee shows as "Letter
        /// of Guarantee".
        /// </summary>
        [EnumValueData(Name = "Letter of Guarantee", KeyValue = "GLAS00000002")]
        LetterOfGuarantee = 1,

        [EnumValueData(Name = "VMS circular", KeyValue = "GLAS00000003")]
        VMSCircular = 2
    }
}
