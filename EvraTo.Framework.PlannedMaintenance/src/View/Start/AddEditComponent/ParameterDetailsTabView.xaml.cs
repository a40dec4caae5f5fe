/*
 * Code-behind for a WPF user control with no behaviour beyond building its XAML-defined content
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for ParameterDetailsTabView.xaml
    /// </summary>
    public partial class ParameterDetailsTabView : UserControl
    {
        public ParameterDetailsTabView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
