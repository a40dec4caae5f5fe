/*
 * A WPF user control with no logic of its own here; its constructor calls InitializeComponent to
 * load the XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PendingCertificate
{
    /// <summary>
    /// Interaction logic for PendingCertificateServiceTabView.xaml
    /// </summary>
    public partial class PendingCertificateServiceTabView : UserControl
    {
        public PendingCertificateServiceTabView()
        {
            InitializeComponent();
        }
    }
}
