// Stand-in for the DevExpress dashboard model's chart item.
using System.Collections.Generic;

namespace DevExpress.DashboardCommon
{
    public class ChartDashboardItem : DataDashboardItem
    {
        private readonly List<Dimension> _arguments = new List<Dimension>();
        private readonly List<Dimension> _seriesDimensions = new List<Dimension>();
        private readonly List<ChartPane> _panes = new List<ChartPane>();
        private readonly ChartAxisX _axisX = new ChartAxisX();
        private readonly ChartLegend _legend = new ChartLegend();
        private readonly ChartColoringOptions _coloringOptions = new ChartColoringOptions();

        /// <summary>
        /// Arguments, SeriesDimensions and Panes are plain lists here, while DevExpress gives them
        /// its own collection classes.
        /// </summary>
        public List<Dimension> Arguments
        {
            get { return _arguments; }
        }

        public List<Dimension> SeriesDimensions
        {
            get { return _seriesDimensions; }
        }

        public List<ChartPane> Panes
        {
            get { return _panes; }
        }

        public ChartAxisX AxisX
        {
            get { return _axisX; }
        }

        public ChartLegend Legend
        {
            get { return _legend; }
        }

        public ChartColoringOptions ColoringOptions
        {
            get { return _coloringOptions; }
        }

        public bool Rotated { get; set; }
    }
}
