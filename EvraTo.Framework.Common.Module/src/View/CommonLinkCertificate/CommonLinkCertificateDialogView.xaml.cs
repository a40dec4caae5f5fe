/*
 * Code-behind of a WPF dialog view control; all of its layout is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkCertificate
{
    /// <summary>
    /// Interaction logic for CommonLinkCertificateDialogView.xaml
    /// </summary>
    public partial class CommonLinkCertificateDialogView : UserControl
    {
        public CommonLinkCertificateDialogView()
        {
            // Creates the named elements from the markup before anything else can touch them.
            InitializeComponent();
        }
    }
}
