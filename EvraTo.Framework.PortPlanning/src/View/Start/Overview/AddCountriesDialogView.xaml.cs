namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddCountriesDialogView.xaml
    /// </summary>
    public partial class AddCountriesDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddCountriesDialogView"/> class.
        /// Add Countries Dialog.
        /// </summary>
        public AddCountriesDialogView()
        {
            // InitializeComponent must run first; it loads the XAML and assigns the named fields,
            // so BusyIndicator and the grid are null before it returns.
            this.InitializeComponent();
        }
    }
}
