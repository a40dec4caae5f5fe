/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, which loads
 * the markup and connects its named elements.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PendingCertificate
{
    /// <summary>
    /// Interaction logic for ViewPendingCertificateDialogView.xaml
    /// </summary>
    public partial class ViewPendingCertificateDialogView : UserControl
    {
        public ViewPendingCertificateDialogView()
        {
            InitializeComponent();
        }
    }
}
