/*
 * Code-behind that only constructs the view; its structure is declared in the companion XAML.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AttributeMaintainer
{
    /// <summary>
    /// Interaction logic for AttributeMaintainerStartView.xaml
    /// </summary>
    public partial class AttributeMaintainerStartView
    {
        public AttributeMaintainerStartView()
        {
            // Instantiates the markup's elements, so code that uses them must follow this call.
            InitializeComponent();
        }
    }
}
