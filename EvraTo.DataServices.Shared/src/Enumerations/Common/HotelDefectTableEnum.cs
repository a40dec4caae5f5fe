/*
 * Tables a hotel defect record spans; Component is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum HotelDefectTableEnum
    {
        Component,
        DefectWorkOrder,
        Hotel_Defect_Work_Order_Details,
    }
}
