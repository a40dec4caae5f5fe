/*
 * Workflow role types; NA and NotApplicable are distinct members, 1 and 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    public enum WorkFlowRoleType
    {
        AnyRole,
        NA,
        NotApplicable,
    }
}
