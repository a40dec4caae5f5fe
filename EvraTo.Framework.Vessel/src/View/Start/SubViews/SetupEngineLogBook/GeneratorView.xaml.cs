/*
 * Code-behind for a WPF user control; construction only builds the XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    /// <summary>
    /// Interaction logic for GeneratorView.xaml
    /// </summary>
    public partial class GeneratorView : UserControl
    {
        public GeneratorView()
        {
            // Skipping this leaves the control empty and its named elements null.
            InitializeComponent();
        }
    }
}
