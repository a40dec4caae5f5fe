namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.SubView
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EumrvDetailsView.xaml
    /// </summary>
    public partial class EumrvDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EumrvDetailsView"/> class.
        /// </summary>
        public EumrvDetailsView()
        {
            // Loads the element tree declared in the XAML; named elements stay null until this
            // call returns, so later setup goes after it.
            this.InitializeComponent();
        }
    }
}
