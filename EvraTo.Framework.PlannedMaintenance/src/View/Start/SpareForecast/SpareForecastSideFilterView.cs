/*
 * Code-behind for a WPF user control whose constructor only loads its layout from the paired XAML,
 * where its content is defined.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast
{
    /// <summary>
    /// Interaction logic for SpareForecastSideFilterView.xaml
    /// </summary>
    public partial class SpareForecastSideFilterView : System.Windows.Controls.UserControl
    {
        public SpareForecastSideFilterView()
        {
            InitializeComponent();
        }
    }
}
