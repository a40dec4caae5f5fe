using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Controls
{
    /// <summary>
    /// Interaction logic for QRCodeView.xaml
    /// </summary>
    public partial class QRCodeView : UserControl
    {
        /// <summary>
        /// QR panel holding a single RadBarcodeQR; its value is set from outside, as this class
        /// sets nothing.
        /// </summary>
        public QRCodeView()
        {
            InitializeComponent();
        }
    }
}
