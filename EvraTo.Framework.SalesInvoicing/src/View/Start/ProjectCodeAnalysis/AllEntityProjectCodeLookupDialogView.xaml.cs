/*
 * Code-behind for a XAML view whose constructor only builds the content defined in its markup.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    public partial class AllEntityProjectCodeLookupDialogView
    {
        public AllEntityProjectCodeLookupDialogView()
        {
            InitializeComponent();
        }
    }
}
