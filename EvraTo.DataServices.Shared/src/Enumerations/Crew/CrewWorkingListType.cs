/*
 * Working list types 0 to 4. StandardList and MobilisationList carry LIST keys, while Standard,
 * Mobilisation and Working are separate values with no attribute, so StandardList (0) and Standard
 * (3) are not interchangeable.
 */
using System.Collections.Generic;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewWorkingListType : int
    {
        [DataAttributes.EnumValueData(Name = "Standard List", KeyValue = "LIST00000001")]
        StandardList = 0,

        [DataAttributes.EnumValueData(Name = "Mobilisation List", KeyValue = "LIST00000002")]
        MobilisationList = 1,
        Mobilisation = 2,
        Standard = 3,
        Working = 4,
    }
}
