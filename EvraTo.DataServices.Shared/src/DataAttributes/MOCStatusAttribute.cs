/*
 * Attribute storing the MOCStatus values passed to its params constructor; with no arguments the
 * list is an empty array, not null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class MOCStatusAttribute : Attribute
    {
        public MOCStatus[] ValidMOCStatusList { get; set; }
        public MOCStatusAttribute(params MOCStatus[] values)
        {
            ValidMOCStatusList = values;
        }
    }
}
