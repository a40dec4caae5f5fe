// Stand-in for the DevExpress dashboard model's chart pane.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class ChartPane
    {
        private readonly List<ChartSeries> _series = new List<ChartSeries>();
        private readonly ChartAxisY _primaryAxisY = new ChartAxisY();
        private readonly ChartAxisY _secondaryAxisY = new ChartAxisY();

        public string Name { get; set; }

        /// <summary>
        /// This is a plain list here, while DevExpress gives this property its own series
        /// collection type.
        /// </summary>
        public List<ChartSeries> Series
        {
            get { return _series; }
        }

        public ChartAxisY PrimaryAxisY
        {
            get { return _primaryAxisY; }
        }

        public ChartAxisY SecondaryAxisY
        {
            get { return _secondaryAxisY; }
        }
    }
}
