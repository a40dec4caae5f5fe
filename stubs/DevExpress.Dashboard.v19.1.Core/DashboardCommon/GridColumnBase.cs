// Stand-in for the DevExpress dashboard model's grid column.
namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// AddDataItem files items by role, so reusing a role replaces the earlier item.
    /// </summary>
    public abstract class GridColumnBase
    {
        private readonly DataItemContainer _dataItemContainer = new DataItemContainer();

        public GridColumnFixedWidthType WidthType { get; set; }

        public double Weight { get; set; }

        public double FixedWidth { get; set; }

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
