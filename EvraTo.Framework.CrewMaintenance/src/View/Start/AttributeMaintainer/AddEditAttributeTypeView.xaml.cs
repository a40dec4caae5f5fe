/*
 * Code-behind holding just a constructor; everything this view displays comes from its XAML.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AttributeMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditAttributeTypeView.xaml
    /// </summary>
    public partial class AddEditAttributeTypeView
    {
        public AddEditAttributeTypeView()
        {
            // Loads the XAML markup, so any logic added here must run after this line.
            InitializeComponent();
        }
    }
}
