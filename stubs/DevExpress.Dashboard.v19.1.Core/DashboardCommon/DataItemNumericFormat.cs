// Stand-in for the DevExpress dashboard model's numeric format of a data item.
namespace DevExpress.DashboardCommon
{
    public class DataItemNumericFormat
    {
        public DataItemNumericFormatType FormatType { get; set; }

        public DataItemNumericUnit Unit { get; set; }

        public int Precision { get; set; }

        public bool IncludeGroupSeparator { get; set; }
    }
}
