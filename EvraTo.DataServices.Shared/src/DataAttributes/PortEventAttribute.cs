/*
 * Attribute storing the PortEventType values passed to its params constructor; with no arguments
 * ValidPortEvents is an empty array, not null.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class PortEventAttribute : Attribute
    {
        public PortEventType[] ValidPortEvents { get; set; }
        public PortEventAttribute(params PortEventType[] values)
        {
            ValidPortEvents = values;
        }
    }
}
