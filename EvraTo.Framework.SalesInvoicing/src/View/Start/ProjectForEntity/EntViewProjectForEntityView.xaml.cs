/*
 * Code-behind whose constructor only builds the view's XAML-defined content.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectForEntity
{
    public partial class EntViewProjectForEntityView
    {
        public EntViewProjectForEntityView()
        {
            InitializeComponent();
        }
    }
}
