/*
 * A WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class DocumentDetailsView : UserControl
    {
        public DocumentDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
