/*
 * WPF user control code-behind that only loads the layout declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PostponeWO
{
    /// <summary>
    /// Interaction logic for ReactivationWODialogView.xaml
    /// </summary>
    public partial class ReactivationWODialogView : UserControl
    {
        public ReactivationWODialogView()
        {
            // Must run first so the elements defined in markup exist.
            InitializeComponent();
        }
    }
}
