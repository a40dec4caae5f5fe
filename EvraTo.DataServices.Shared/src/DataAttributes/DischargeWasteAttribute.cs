/*
 * Attribute storing the DischargeWasteType values given to its params constructor; applying it
 * with no arguments yields an empty array rather than null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class DischargeWasteAttribute : Attribute
    {
        public DischargeWasteType[] ValidWasteTypeList { get; set; }
        public DischargeWasteAttribute(params DischargeWasteType[] values)
        {
            ValidWasteTypeList = values;
        }
    }
}
