/*
 * Code-behind for a WPF UserControl that only loads its XAML-defined content when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Extensions;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerDocumentPreviewDialogView.xaml
    /// </summary>
    public partial class CompanyMaintainerDocumentPreviewDialogView : UserControl
    {
        public CompanyMaintainerDocumentPreviewDialogView()
        {
            // Elements named in the XAML stay null until this call returns, so any code added here
            // must come after it.
            InitializeComponent();
        }
    }
}
