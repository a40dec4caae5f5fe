/*
 * A WPF user control whose constructor calls InitializeComponent, so the elements declared in its
 * XAML file exist once construction finishes.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PendingCertificate
{
    /// <summary>
    /// Interaction logic for PendingCertificateSpareTabView.xaml
    /// </summary>
    public partial class PendingCertificateSpareTabView : UserControl
    {
        public PendingCertificateSpareTabView()
        {
            InitializeComponent();
        }
    }
}
