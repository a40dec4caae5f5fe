using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkVesselJSADialogView.xaml.
    /// </summary>
    public partial class LinkVesselJSADialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkVesselJSADialogView"/> class.
        /// </summary>
        public LinkVesselJSADialogView()
        {
            // Builds the tree under the busy indicator; named fields and the unnamed date pickers
            // exist only after this returns.
            this.InitializeComponent();
        }
    }
}
