// Stand-in for the DevExpress dashboard model's DataDashboardItem: an item bound to a data source.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public abstract class DataDashboardItem : DashboardItem
    {
        private readonly DataItemRepository _dataItemRepository = new DataItemRepository();
        /// <summary>
        /// Both lists are plain Lists here, but DevExpress exposes these as DimensionCollection and
        /// MeasureCollection.
        /// </summary>
        private readonly List<Dimension> _hiddenDimensions = new List<Dimension>();
        private readonly List<Measure> _hiddenMeasures = new List<Measure>();

        public IDashboardDataSource DataSource { get; set; }

        public string FilterString { get; set; }

        public bool IsMasterFilterCrossDataSource { get; set; }

        public DataItemRepository DataItemRepository
        {
            get { return _dataItemRepository; }
        }

        public List<Dimension> HiddenDimensions
        {
            get { return _hiddenDimensions; }
        }

        public List<Measure> HiddenMeasures
        {
            get { return _hiddenMeasures; }
        }
    }
}
