/*
 * Workflow templates; AdvNoti is 0, the default, and Inadequacy is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum WorkflowTemplateEnum
    {
        AdvNoti,
        Inadequacy,
    }
}
