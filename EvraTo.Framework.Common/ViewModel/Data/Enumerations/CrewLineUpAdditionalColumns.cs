namespace EvraTo.Framework.Common.ViewModel.Data.Enumerations
{
    /// <summary>
    /// The extra columns a user can add to the crew lineup grid; a user's choice is stored in
    /// their lineup preference.
    /// </summary>
    public enum CrewLineUpAdditionalColumns
    {
    }
}
