namespace EvraTo.Framework.Common.ModuleNavigation.PositionList
{
    /// <summary>
    /// Opens the views of the PositionList area.
    /// </summary>
    public partial interface IPositionListNavigation
    {
    }
}
