namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.SubView
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EumrvPendingDetailsView.xaml
    /// </summary>
    public partial class EumrvPendingDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EumrvPendingDetailsView"/> class.
        /// </summary>
        public EumrvPendingDetailsView()
        {
            // Creates the XAML-declared layout and wires its named fields; without this call the
            // control renders empty and those fields stay null.
            this.InitializeComponent();
        }
    }
}
