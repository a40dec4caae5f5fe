/*
 * Code-behind for a WPF user control whose visual content is declared in XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SupportingDocuments
{
    /// <summary>
    /// Interaction logic for SupportingDocumentsTabView.xaml
    /// </summary>
    public partial class SupportingDocumentsTabView : UserControl
    {
        public SupportingDocumentsTabView()
        {
            // Constructing the control runs InitializeComponent, which creates the elements
            // declared in the XAML.
            this.InitializeComponent();
        }
    }
}
