/*
 * Code-behind for a WPF user control with no logic of its own; the constructor only loads the
 * paired XAML. UserControl is fully qualified because System.Windows.Forms, also imported, defines
 * a UserControl too.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Forms;
using EvraTo.Framework.Resource;
using Telerik.Charting;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast
{
    /// <summary>
    /// Interaction logic for SpareForecastSideDetailView.xaml
    /// </summary>
    public partial class SpareForecastSideDetailView : System.Windows.Controls.UserControl
    {
        public SpareForecastSideDetailView()
        {
            // Builds the element tree from the XAML, so elements named there stay null until this
            // has run.
            InitializeComponent();
        }
    }
}
