/*
 * Code-behind for a WPF UserControl; the constructor does nothing beyond InitializeComponent,
 * which loads the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for CertificateOverdueView.xaml
    /// </summary>
    public partial class CertificateOverdueView : UserControl
    {
        public CertificateOverdueView()
        {
            this.InitializeComponent();
        }
    }
}
