/*
 * Attribute storing the RotatableSystemAreas values passed to its params constructor; with no
 * arguments ValidSystemAreas is an empty array, not null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class RotatableSystemAreaAttribute : Attribute
    {
        public RotatableSystemAreas[] ValidSystemAreas { get; set; }
        public RotatableSystemAreaAttribute(params RotatableSystemAreas[] values)
        {
            ValidSystemAreas = values;
        }
    }
}
