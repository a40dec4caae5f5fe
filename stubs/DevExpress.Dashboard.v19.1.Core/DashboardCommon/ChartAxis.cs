// Stand-in for the DevExpress dashboard model's chart axis settings.
namespace DevExpress.DashboardCommon
{
    public abstract class ChartAxis
    {
        private readonly DataItemNumericFormat _numericFormat = new DataItemNumericFormat();

        protected ChartAxis()
        {
            TitleVisible = true;
        }

        public string Title { get; set; }

        public bool TitleVisible { get; set; }

        public DataItemNumericFormat NumericFormat
        {
            get { return _numericFormat; }
        }
    }
}
