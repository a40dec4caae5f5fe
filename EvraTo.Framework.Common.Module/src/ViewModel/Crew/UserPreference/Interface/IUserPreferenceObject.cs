namespace EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface
{
    /// <summary>
    /// Marks a preference record that a user preference file stores as JSON.
    /// </summary>
    public interface IUserPreferenceObject
    {
    }
}
