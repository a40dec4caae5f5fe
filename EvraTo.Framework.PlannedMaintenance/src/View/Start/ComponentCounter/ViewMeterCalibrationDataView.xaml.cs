/*
 * A WPF user control whose constructor just loads its paired XAML, and without that call the
 * control would show no content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
    /// <summary>
    /// Interaction logic for ViewMeterCalibrationDataView.xaml
    /// </summary>
    public partial class ViewMeterCalibrationDataView : UserControl
    {
        #region [***  Constructor  ***]

        public ViewMeterCalibrationDataView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
