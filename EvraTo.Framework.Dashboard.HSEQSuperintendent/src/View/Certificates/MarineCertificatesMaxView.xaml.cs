/*
 * Code-behind for the maximised marine certificates view, which only loads its XAML.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates
{
    
    public partial class MarineCertificatesMaxView
    {
        public MarineCertificatesMaxView()
        {
            this.InitializeComponent();
        }
    }
}
