namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// The categories a user's saved preferences (e.g. search templates) are kept under; each member's
    /// UserPreferenceCategoryAttribute gives its identifier.
    /// </summary>
    public enum UserPreferenceCategory
    {
        PortPlanning,
        PortPlanningSearchTemplate,
    }
}
