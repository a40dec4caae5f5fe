/*
 * WPF user control whose content is defined in its XAML; the code-behind only builds that content
 * when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast
{
    /// <summary>
    /// Interaction logic for SpareForecastStartView.xaml
    /// </summary>
    public partial class SpareForecastStartView : UserControl
    {
        #region

        public SpareForecastStartView()
        {
            // Loads the XAML-defined elements; without this call the control would show nothing.
            InitializeComponent();
        }

        #endregion
    }
}
