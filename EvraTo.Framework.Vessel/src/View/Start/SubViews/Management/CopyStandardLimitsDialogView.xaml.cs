/*
 * WPF code-behind for a user control whose layout and bindings live entirely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for CopyStandardLimitsDialogView.xaml
    /// </summary>
    public partial class CopyStandardLimitsDialogView : UserControl
    {
        public CopyStandardLimitsDialogView()
        {
            // Loads the XAML and creates its named elements; they are unusable before this runs.
            InitializeComponent();
        }
    }
}
