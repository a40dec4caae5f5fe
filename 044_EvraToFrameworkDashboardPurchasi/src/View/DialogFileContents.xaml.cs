using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class DialogFileContents : UserControl
    {
        /// <summary>
        /// Holds only a close button and sets no data context.
        /// </summary>
        public DialogFileContents()
        {
            InitializeComponent();
        }
    }
}
