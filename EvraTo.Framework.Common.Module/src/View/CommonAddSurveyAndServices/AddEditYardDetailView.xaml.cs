/*
 * WPF user control whose code-behind only builds the layout declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonAddSurveyAndServices
{
    public partial class AddEditYardDetailView : UserControl
    {
        public AddEditYardDetailView()
        {
            // Without this call, none of the markup-declared content is created.
            this.InitializeComponent();
        }
    }
}
