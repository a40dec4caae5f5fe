/*
 * Where a spare allocation starts from, such as work orders, the working bench, defects or planned
 * maintenance, numbered 0 to 9.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum AllocateSpareSource
    {
        WorkOrder,
        WorkingBench,
        AllSpares,
        CurrentWorkOrder,
        Defects,
        HotelDefectManager,
        JobLinkedSpares,
        OtherMachinery,
        PlannedMaintenance,
        Sendsure,
    }
}
