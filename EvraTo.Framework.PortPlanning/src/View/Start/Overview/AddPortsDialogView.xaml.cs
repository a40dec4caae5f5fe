namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddPortsDialogView.xaml
    /// </summary>
    public partial class AddPortsDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddPortsDialogView" /> class.
        /// Add Port Dialog.
        /// </summary>
        public AddPortsDialogView()
        {
            // InitializeComponent must run first; it builds the tree from XAML, so
            // ContentControlSearch and the buttons exist only after it returns.
            this.InitializeComponent();
        }
    }
}
