/*
 * Code-behind with no logic of its own; the view's layout and bindings live in XAML.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AttributeMaintainer
{
    /// <summary>
    /// Interaction logic for AttributeMaintainerStartItemsView.xaml
    /// </summary>
    public partial class AttributeMaintainerStartItemsView
    {
        public AttributeMaintainerStartItemsView()
        {
            // Creates the XAML-declared elements, so code touching them belongs after this line.
            InitializeComponent();
        }
    }
}
