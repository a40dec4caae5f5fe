/*
 * WPF user control; construction just loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesAttachmentTabView.xaml
    /// </summary>
    public partial class SparesAttachmentTabView : UserControl
    {
        public SparesAttachmentTabView()
        {
            // Without this call the control would show none of its declared content.
            InitializeComponent();
        }
    }
}
