/*
 * Code-behind for the certificate-overdue control; its constructor only loads the layout declared
 * in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for CertificateOverdueView.xaml
    /// </summary>
    public partial class CertificateOverdueView : UserControl
    {
        public CertificateOverdueView()
        {
            InitializeComponent();
        }
    }
}
