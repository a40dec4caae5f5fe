/*
 * Code-behind whose constructor just calls InitializeComponent to build its XAML content.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Lookups
{
    public partial class CrewLookupView
    {
        public CrewLookupView()
        {
            InitializeComponent();
        }
    }
}
