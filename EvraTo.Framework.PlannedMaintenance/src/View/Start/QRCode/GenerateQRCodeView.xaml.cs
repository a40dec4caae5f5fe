/*
 * WPF user control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.QRCode
{
    public partial class GenerateQRCodeView : UserControl
    {
        public GenerateQRCodeView()
        {
            InitializeComponent();
        }
    }
}
