using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// SpareConsumptionRateView.xaml interaction logic
    /// </summary>
    public partial class SpareConsumptionRateView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor of <see cref="SpareConsumptionRateView"/>
        /// </summary>
        public SpareConsumptionRateView()
        {
            // Creates the chart with its categorical horizontal axis and linear vertical axis;
            // code touching RadCartesianChartConsumptionRate must run after this.
            InitializeComponent();
        }
        #endregion
    }
}
