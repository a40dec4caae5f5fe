/*
 * WPF user control code-behind that only loads its XAML; all layout and content live there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.TanksAndDischarge
{
    /// <summary>
    /// Interaction logic for MapEnvironmentSludgeBilgeEventView.xaml
    /// </summary>
    public partial class MapEnvironmentSludgeBilgeEventView : UserControl
    {
        public MapEnvironmentSludgeBilgeEventView()
        {
            // Builds the control from its XAML; without this call the control would render
            // nothing.
            InitializeComponent();
        }
    }
}
