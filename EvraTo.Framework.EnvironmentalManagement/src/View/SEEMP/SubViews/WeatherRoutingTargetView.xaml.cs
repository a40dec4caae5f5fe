using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for WeatherRoutingTargetView.xaml
    /// </summary>
    public partial class WeatherRoutingTargetView : UserControl
    {
        /// <summary>
        /// Weather Routing Target View
        /// </summary>
        public WeatherRoutingTargetView()
        {
            // Loads the XAML and assigns the named fields, such as the two charts and their axes;
            // they stay null until this call returns.
            InitializeComponent();
        }
    }
}
