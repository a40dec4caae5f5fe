/*
 * Lists the work order kinds for vessels; most members carry EnumValueData with a display name and
 * a key string, and the type is marked DataContract and Serializable for serialization.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract, Serializable]
    public enum WorkOrderType
    {
        /// <summary>
        /// Numeric values are explicit, so adding or reordering members leaves each existing
        /// member's number unchanged.
        /// </summary>
        [EnumValueData(Name = "Schedule Task", KeyValue = "SYST00000001")]
        ScheduleTask = 0,
        [EnumValueData(Name = "Work Order", KeyValue = "SYST00000002")]
        WorkOrder = 1,
        [EnumValueData(Name = "Unexpected Work", KeyValue = "SYST00000003")]
        UnexpectedWork = 2,
        [EnumValueData(Name = "Unplanned Scheduled Task", KeyValue = "SYST00000004")]
        UnplannedScheduledTask = 3,
        [EnumValueData(Name = "Rotation Components", KeyValue = "SYST00000005")]
        RotationComponents = 4,
        [EnumValueData(Name = "Repair Work Order", KeyValue = "SYST00000006")]
        RepairWorkOrder = 5,
        Unplanned = 6,
    }

   
}
