/*
 * Code-behind whose constructor loads the XAML layout, and the markup supplies the base type.
 */
namespace EvraTo.Framework.Common.Module.View.PMSLibrary
{
    public partial class LinkGenericSparesDialogView
    {
        public LinkGenericSparesDialogView()
        {
            this.InitializeComponent();
        }
    }
}
