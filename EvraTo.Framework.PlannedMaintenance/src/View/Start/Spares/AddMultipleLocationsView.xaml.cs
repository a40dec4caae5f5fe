/*
 * Code-behind for a WPF user control with no logic beyond loading its markup.
 */
using Telerik.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for AddMultipleLocationsView.xaml
    /// </summary>
    public partial class AddMultipleLocationsView : UserControl
    {
        public AddMultipleLocationsView()
        {
            // Creates and wires the elements declared in markup.
            this.InitializeComponent();
        }
    }
}
