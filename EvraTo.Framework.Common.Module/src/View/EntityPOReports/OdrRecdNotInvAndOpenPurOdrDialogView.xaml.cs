/*
 * Code-behind for a WPF user control; constructing it loads the elements defined in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for OdrRecdNotInvAndOpenPurOdrDialogView.xaml
    /// </summary>
    public partial class OdrRecdNotInvAndOpenPurOdrDialogView : UserControl
    {
        public OdrRecdNotInvAndOpenPurOdrDialogView()
        {
            // Parses the markup and assigns named elements, which are unusable before this runs.
            InitializeComponent();
        }

    }

}
