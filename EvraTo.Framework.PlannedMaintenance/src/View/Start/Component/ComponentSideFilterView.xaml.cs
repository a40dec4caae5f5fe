/*
 * Code-behind for a user control that adds no logic of its own; all content comes from its XAML
 * markup.
 */
using System.Windows;
using Telerik.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component
{
    /// <summary>
    /// Interaction logic for ComponentSideFilterView.xaml
    /// </summary>
    public partial class ComponentSideFilterView : System.Windows.Controls.UserControl
    {
        public ComponentSideFilterView()
        {
            // Builds the XAML-defined element tree, so named elements are only set after this
            // call.
            this.InitializeComponent();           
        }
    }
}
