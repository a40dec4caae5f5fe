/*
 * Code-behind that does nothing beyond loading the view's XAML-defined content at construction
 * time.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AttributeMaintainer
{
    /// <summary>
    /// Interaction logic for AttributeMaintainerStartItemView.xaml
    /// </summary>
    public partial class AttributeMaintainerStartItemView
    {
        public AttributeMaintainerStartItemView()
        {
            // Named XAML elements stay null until this call creates them from the markup.
            InitializeComponent();
        }
    }
}
