/*
 * Code-behind whose constructor only calls InitializeComponent to build the view's XAML-defined
 * content.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Attachment
{
    public partial class EnvironmentDocumentNavigationView
    {
        public EnvironmentDocumentNavigationView()
        {
            InitializeComponent();
        }
    }
}
