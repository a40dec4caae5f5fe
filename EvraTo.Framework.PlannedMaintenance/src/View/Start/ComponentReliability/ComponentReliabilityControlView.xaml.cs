/*
 * A WPF user control that adds no behavior in code; all of its content comes from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentReliability
{
    /// <summary>
    /// Interaction logic for ComponentReliabilityControlView.xaml
    /// </summary>
    public partial class ComponentReliabilityControlView : UserControl
    {
        public ComponentReliabilityControlView()
        {
            InitializeComponent();
        }
    }
}
