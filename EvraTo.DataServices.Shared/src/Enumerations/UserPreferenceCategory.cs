using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// The categories a user's saved preferences (e.g. search templates) are kept under; each member's
    /// UserPreferenceCategoryAttribute gives its identifier, the member's name.
    /// </summary>
    public enum UserPreferenceCategory
    {
        [UserPreferenceCategoryAttribute(UPCIdentifier = "PortPlanning")]
        PortPlanning,
        [UserPreferenceCategoryAttribute(UPCIdentifier = "PortPlanningSearchTemplate")]
        PortPlanningSearchTemplate,
    }
}
