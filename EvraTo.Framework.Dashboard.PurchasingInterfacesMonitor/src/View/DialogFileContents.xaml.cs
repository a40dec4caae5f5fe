using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class DialogFileContents : UserControl
    {
        /// <summary>
        /// Shows the file's contents and a close button; the module service gives it its view model.
        /// </summary>
        public DialogFileContents()
        {
            InitializeComponent();
        }
    }
}
