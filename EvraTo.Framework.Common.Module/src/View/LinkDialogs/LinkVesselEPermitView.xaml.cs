using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkVesselEPermitView.xaml
    /// </summary>
    public partial class LinkVesselEPermitView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkVesselEPermitView"/> class.
        /// </summary>
        public LinkVesselEPermitView()
        {
            // Loads the XAML and sets named fields; both date pickers carry no name, so no field
            // exists for them.
            this.InitializeComponent();
        }
    }
}
