// Stand-in for the DevExpress dashboard model's chart series.
namespace DevExpress.DashboardCommon
{
    public abstract class ChartSeries
    {
        private readonly DataItemContainer _dataItemContainer = new DataItemContainer();

        public bool PlotOnSecondaryAxis { get; set; }

        public DataItemContainer DataItemContainer
        {
            get { return _dataItemContainer; }
        }

        public void AddDataItem(string role, DataItem dataItem)
        {
            _dataItemContainer.AddDataItem(role, dataItem);
        }
    }
}
