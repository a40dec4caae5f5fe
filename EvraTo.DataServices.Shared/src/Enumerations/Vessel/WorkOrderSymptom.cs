/*
 * Work order symptom names; Other and OTHER differ only by case.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum WorkOrderSymptom
    {
        Other,
        OTHER,
        Others,
        OtherSymptoms,
        None,
    }
}
