/*
 * Code-behind for a WPF UserControl; constructing it only builds the visual tree declared in its
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Details
{
    /// <summary>
    /// Interaction logic for CompanyClientsMappingDialogView.xaml
    /// </summary>
    public partial class CompanyClientsMappingDialogView : UserControl
    {
        public CompanyClientsMappingDialogView()
        {
            InitializeComponent();
        }
    }
}
