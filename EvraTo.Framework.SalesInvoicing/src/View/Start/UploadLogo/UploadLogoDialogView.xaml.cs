/*
 * WPF user control whose elements are all declared in XAML; construction only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.UploadLogo
{
    /// <summary>
    /// Interaction logic for UploadLogoDialogView.xaml
    /// </summary>
    public partial class UploadLogoDialogView : UserControl
    {
        #region Constructor

        public UploadLogoDialogView()
        {
            // Creates the declared elements from the markup.
            this.InitializeComponent();
        }

        #endregion
    }
}
