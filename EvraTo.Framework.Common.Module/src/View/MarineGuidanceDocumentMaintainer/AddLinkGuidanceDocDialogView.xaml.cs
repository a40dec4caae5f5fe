/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout; binding and
 * behaviour come from outside this class.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer;

namespace EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer
{
    /// <summary>
    /// Interaction logic for AddLinkGuidanceDocDialogView.xaml
    /// </summary>
    public partial class AddLinkGuidanceDocDialogView : UserControl
    {
        public AddLinkGuidanceDocDialogView()
        {
            // Instantiates the elements declared in the XAML, so it must precede any access to
            // named controls.
            InitializeComponent();
        }
    }
}
