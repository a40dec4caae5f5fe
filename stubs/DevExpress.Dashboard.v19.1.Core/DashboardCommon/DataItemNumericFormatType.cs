// Stand-in for the DevExpress dashboard model's DataItemNumericFormatType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DataItemNumericFormatType
    {
        General,
        Number
    }
}
