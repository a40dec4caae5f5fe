/*
 * Publish or discard actions 0 to 2 keyed by their value as a string. Optimised and Optimized are
 * separate values, 3 and 4, that differ only in spelling.
 */
using System;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserPublishDiscardStatus : int
    {
        [DataAttributes.EnumValueData(Name = "No Action", KeyValue = "0")]
        NoAction = 0,

        [DataAttributes.EnumValueData(Name = "Publish", KeyValue = "1")]
        Publish = 1,

        [DataAttributes.EnumValueData(Name = "Discard", KeyValue = "2")]
        Discard = 2,
        Optimised = 3,
        Optimized = 4,
        Published = 5,
        ToBePublished = 6,
    }
}
