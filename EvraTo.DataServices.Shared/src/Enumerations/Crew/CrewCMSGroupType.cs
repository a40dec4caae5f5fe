/*
 * Two CMS group kinds, VOYAGECMS as 0 and ELearning as 1, each tagged with a display Name and a
 * KeyValue without spaces.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for CMS group Type.
    /// </summary>
    public enum CrewCMSGroupType
    {
        [EnumValueData(Name = "VOYAGE CMS", KeyValue = "VOYAGECMS")]
        VOYAGECMS =0,
        [EnumValueData(Name = "E Learning", KeyValue = "ELearning")]
        ELearning =1
    }
}
