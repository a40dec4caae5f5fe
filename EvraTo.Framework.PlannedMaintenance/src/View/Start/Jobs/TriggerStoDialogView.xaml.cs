/*
 * Code-behind for a WPF user control; its layout and behaviour live entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for TriggerStoDialogView.xaml
    /// </summary>
    public partial class TriggerStoDialogView : UserControl
    {
        public TriggerStoDialogView()
        {
            // Loads the XAML-declared content, which the control needs before it can display
            // anything.
            InitializeComponent();
        }
    }
}
