/*
 * Sources a hierarchy explorer mapping can come from; None is a named member at position 9, while
 * the default value 0 is ADD_DLG, not None.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum HierarchyExplorerMappingSource
    {
        ADD_DLG,
        COMPONENT,
        ComponentAssignment,
        EngineLogbook,
        EnvironmentalComponent,
        Environmental_Management_System,
        HazardousOccurrencesOSRA,
        HoD,
        IncidentAndEventDetail,
        None,
        PollutuionPreventionEquipment,
        Waste,
    }
}
