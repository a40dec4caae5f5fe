/*
 * Document types for scheduled tasks: Component is 0, ScheduleTask is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum ScheduleTaskDocumentType
    {
        Component,
        ScheduleTask,
    }
}
