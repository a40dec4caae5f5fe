/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest
{
    /// <summary>
    /// Interaction logic for PendingRequestComponentTabView.xaml
    /// </summary>
    public partial class PendingRequestComponentTabView : UserControl
    {
        public PendingRequestComponentTabView()
        {
            // Must run first in the constructor, because named elements stay null until it does.
            InitializeComponent();
        }
    }
}
