/*
 * Code-behind for a user control whose content is declared entirely in its XAML; the constructor
 * only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PositionList
{
    /// <summary>
    /// Interaction logic for SeaRoutesWeatherDetailView.xaml
    /// </summary>
    public partial class SeaRoutesWeatherDetailView : UserControl
    {
        public SeaRoutesWeatherDetailView()
        {
            // Builds the element tree from the paired XAML; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
