/*
 * Code-behind that only constructs the view; its content is defined in the matching XAML markup.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AttributeMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditAttributeGroupView.xaml
    /// </summary>
    public partial class AddEditAttributeGroupView
    {
        public AddEditAttributeGroupView()
        {
            // Builds the element tree from XAML, so named elements are only usable after this
            // call.
            InitializeComponent();
        }
    }
}
