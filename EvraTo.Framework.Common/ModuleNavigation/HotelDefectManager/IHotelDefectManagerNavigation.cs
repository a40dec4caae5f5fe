namespace EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager
{
    /// <summary>
    /// Opens the views of the HotelDefectManager area.
    /// </summary>
    public partial interface IHotelDefectManagerNavigation
    {
    }
}
