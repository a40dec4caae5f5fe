namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum HotelDefectTableEnum
    {
        Component,
    }
}
