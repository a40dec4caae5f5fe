using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class VesselModules
    {
        public static string PlannedMaintenance { get; set; }
        public static string Inspection { get; set; }
        public static string None { get; set; }
        public static string Inspections { get; set; }
        public static string Maintenance { get; set; }
        public static string POTAddEditView { get; set; }
        public static string DEFDefectsView { get; set; }
        public static string DefectManager { get; set; }
        public static string EnvironmentalManagement { get; set; }
        public static string HAZOCCHazardsObservationView { get; set; }
        public static string HDMHealthDataManagement { get; set; }
        public static string INSPSafetyInspectionView { get; set; }
        public static string INVInventoryView { get; set; }
        public static string Defect { get; set; }
        public static string HazardOccurrence { get; set; }
        public static string HotelDefectManager { get; set; }
        public static string PMS { get; set; }
        public static string PlannedMaintenanceSystem { get; set; }
        public static string PscInspectionRequest { get; set; }
        public static string Reporting { get; set; }
        public static string Unknown { get; set; }
        public static string VesselLogistics { get; set; }
        public static string BulkImportSummary { get; set; }
        public static string CIQS { get; set; }
        public static string Components { get; set; }
        public static string Crew { get; set; }
        public static string DEFECT_MANAGER { get; set; }
        public static string DefectManagement { get; set; }
        public static List<object> Defect_List { get; set; }
        public static string Defects { get; set; }
        public static string DeficiencyReport { get; set; }
        public static string EngineRoomLogBook { get; set; }
        public static string Epermit { get; set; }
        public static string FastReplyPopUp { get; set; }
        public static string HAZOCC { get; set; }
        public static string HazOps { get; set; }
        public static string HazardousOccurrences { get; set; }
        public static string Home { get; set; }
        public static string HotelMaintenance { get; set; }
        public static string ImportJobMatrix { get; set; }
        public static string Inventory { get; set; }
        public static string InventoryLandingForm { get; set; }
        public static string LandingForm { get; set; }
        public static string LubeOil { get; set; }
        public static string Marine { get; set; }
        public static string MarineWeb { get; set; }
        public static string NA { get; set; }
        public static string PSCChemical { get; set; }
        public static string PlannedMain { get; set; }
        public static string PlannedMaintenanceJobs { get; set; }
        public static string PlannedMaintenanceSchedule { get; set; }
        public static string Planning { get; set; }
        public static string SWO { get; set; }
        public static string Select_All { get; set; }
        public static string Smart { get; set; }
        public static List<object> SpareDetails { get; set; }
        public static string TEC { get; set; }
        public static string UnPlannedWorkOrder { get; set; }
        public static string VESSEL_INSPECTIONS { get; set; }
        public static string Vessel { get; set; }
        public static string VesselSetting { get; set; }
        public static string WorkRequest { get; set; }
    }
}
