/*
 * Partial UserControl class whose constructor only loads the XAML half, so whatever the control
 * shows is declared in markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonDocumentsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonDocumentsView : UserControl
    {
        public CompanyMaintainerCommonDocumentsView()
        {
            InitializeComponent();
        }
    }
}
