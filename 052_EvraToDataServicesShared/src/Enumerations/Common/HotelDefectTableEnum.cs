namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public static class HotelDefectTableEnum
    {
        public const string Component = "Component";
        public const string DefectWorkOrder = "DefectWorkOrder";
        public const string Hotel_Defect_Work_Order_Details = "Hotel_Defect_Work_Order_Details";
    }
}
