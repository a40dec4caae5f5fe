namespace EvraTo.Framework.Common.ModuleNavigation.CrewCheckOut
{
    /// <summary>
    /// Opens the views of the CrewCheckOut area.
    /// </summary>
    public interface ICrewCheckOutNavigation
    {

    }
}
