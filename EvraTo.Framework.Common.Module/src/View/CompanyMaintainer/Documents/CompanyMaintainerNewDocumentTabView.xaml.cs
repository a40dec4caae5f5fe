/*
 * Partial WPF UserControl whose construction only loads the visual tree defined in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Extensions;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerNewDocumentTabView.xaml
    /// </summary>
    public partial class CompanyMaintainerNewDocumentTabView : UserControl
    {
        /// <summary>
        /// A public parameterless constructor lets the control be created from XAML as well as from
        /// code.
        /// </summary>
        public CompanyMaintainerNewDocumentTabView()
        {
            InitializeComponent();
        }
    }
}
