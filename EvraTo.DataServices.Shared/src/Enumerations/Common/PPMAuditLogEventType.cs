/*
 * Lists audit log event kinds for components, schedule tasks, jobs, spares, locations, landing and
 * receive forms, and suppliers, each with a display name and a key through EnumValueData. Here the
 * keys run in step with declaration order, from 01 for ComponentCreated up to 33 for
 * SupplierRemoved, so each member's integer value is its key number minus one. The key strings
 * overlap those of OrderAuditLogEventType, where the same text names other events, so a stored key
 * must be read together with the enum it came from.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// Members take implicit values from zero. Because the keys follow the same order, inserting a
    /// member anywhere but the end would change the integer value of every later member and break
    /// the key-minus-one pattern for them.
    /// </summary>
    public enum PPMAuditLogEventType
    {
        /// <summary>
        /// For example, ComponentCreated is 0 with a key ending in 01. ComponentDeleted, declared
        /// sixth after the three schedule task members, is 5 with a key ending in 06.
        /// </summary>
        [EnumValueData(Name = "Component Created", KeyValue = "GLAS00000001")]
        ComponentCreated,

        [EnumValueData(Name = "Component Updated", KeyValue = "GLAS00000002")]
        ComponentUpdated,

        [EnumValueData(Name = "Schedule Task Created", KeyValue = "GLAS00000003")]
        ScheduleTaskCreated,

        [EnumValueData(Name = "Schedule Task Updated", KeyValue = "GLAS00000004")]
        ScheduleTaskUpdated,

        [EnumValueData(Name = "Schedule Task Deleted", KeyValue = "GLAS00000005")]
        ScheduleTaskDeleted,

        [EnumValueData(Name = "Component Deleted", KeyValue = "GLAS00000006")]
        ComponentDeleted,

        [EnumValueData(Name = "Component Retrieved", KeyValue = "GLAS00000007")]
        ComponentRetrieved,

        [EnumValueData(Name = "Job Created", KeyValue = "GLAS00000008")]
        JobCreated,

        [EnumValueData(Name = "Job Updated", KeyValue = "GLAS00000009")]
        JobUpdated,

        [EnumValueData(Name = "Job Deleted", KeyValue = "GLAS00000010")]
        JobDeleted,

        [EnumValueData(Name = "Job Retrieved", KeyValue = "GLAS00000011")]
        JobRetrieved,

        [EnumValueData(Name = "Spare Created", KeyValue = "GLAS00000012")]
        SpareCreated,

        [EnumValueData(Name = "Spare Updated", KeyValue = "GLAS00000013")]
        SpareUpdated,

        [EnumValueData(Name = "Spare Deleted", KeyValue = "GLAS00000014")]
        SpareDeleted,

        [EnumValueData(Name = "Spare Retrieved", KeyValue = "GLAS00000015")]
        SpareRetrieved,

        [EnumValueData(Name = "Location Remapped", KeyValue = "GLAS00000016")]
        LocationRemapped,

        [EnumValueData(Name = "Location Updated", KeyValue = "GLAS00000017")]
        LocationUpdated,

        [EnumValueData(Name = "Location Added", KeyValue = "GLAS00000018")]
        LocationAdded,

        [EnumValueData(Name = "Location Deleted", KeyValue = "GLAS00000019")]
        LocationDeleted,

        [EnumValueData(Name = "Location Mapped", KeyValue = "GLAS00000020")]
        LocationMapped,

        /// <summary>
        /// From here through the receive form members, the display names use sentence case
        /// ("Landing form created"), unlike the title case used elsewhere in this enum. Name text
        /// should therefore not be assumed to follow one casing.
        /// </summary>
        [EnumValueData(Name = "Landing form created", KeyValue = "GLAS00000021")]
        LandingFormCreated,

        [EnumValueData(Name = "Landing form updated", KeyValue = "GLAS00000022")]
        LandingFormUpdated,

        [EnumValueData(Name = "Landing form cancelled", KeyValue = "GLAS00000023")]
        LandingFormCancelled,

        [EnumValueData(Name = "Receive form created", KeyValue = "GLAS00000024")]
        ReceiveFormCreated,

        [EnumValueData(Name = "Receive form updated", KeyValue = "GLAS00000025")]
        ReceiveFormUpdated,

        [EnumValueData(Name = "Component Landed", KeyValue = "GLAS00000026")]
        ComponentLanded,

        [EnumValueData(Name = "Component Scrapped", KeyValue = "GLAS00000027")]
        ComponentScrapped,

        [EnumValueData(Name = "Component Received", KeyValue = "GLAS00000028")]
        ComponentReceived,

        [EnumValueData(Name = "Item Added to Landing Basket", KeyValue = "GLAS00000029")]
        ItemAddedToLandingBasket,

        [EnumValueData(Name = "Landing Basket Item Rejected", KeyValue = "GLAS00000030")]
        LandingBasketItemRejected,

        [EnumValueData(Name = "Serial Number Deleted", KeyValue = "GLAS00000031")]
        SerialNumberDeleted,

        [EnumValueData(Name = "Supplier Added", KeyValue = "GLAS00000032")]
        SupplierAdded,

        [EnumValueData(Name = "Supplier Removed", KeyValue = "GLAS00000033")]
        SupplierRemoved
    }
}
