/*
 * WPF UserControl code-behind whose only job is to load the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for SimultaneousOperationsDialogView.xaml
    /// </summary>
    public partial class SimultaneousOperationsDialogView : UserControl
    {
        public SimultaneousOperationsDialogView()
        {
            // Must run first in the constructor so the XAML-defined children and bindings exist
            // before anything uses them.
            InitializeComponent();
        }
    }
}
