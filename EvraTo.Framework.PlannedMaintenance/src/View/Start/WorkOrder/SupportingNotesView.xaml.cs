/*
 * Code-behind for a WPF user control; the constructor builds the XAML-declared content and adds
 * nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for SupportingNotesView.xaml
    /// </summary>
    public partial class SupportingNotesView : UserControl
    {
        public SupportingNotesView()
        {
            InitializeComponent();
        }
    }
}
