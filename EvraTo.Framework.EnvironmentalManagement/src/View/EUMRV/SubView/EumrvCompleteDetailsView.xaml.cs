namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.SubView
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EumrvCompleteDetailsView.xaml
    /// </summary>
    public partial class EumrvCompleteDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EumrvCompleteDetailsView"/> class.
        /// </summary>
        public EumrvCompleteDetailsView()
        {
            // Builds the controls declared in the XAML; any code that touches named elements or
            // resources must run after this line.
            this.InitializeComponent();
        }
    }
}
