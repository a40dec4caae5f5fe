namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SeempDetailsTabView.xaml
    /// </summary>
    public partial class SeempDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeempDetailsTabView"/> class.
        /// </summary>
        public SeempDetailsTabView()
        {
            // Creates the performance list and the voyage grid with its fixed column set; the view
            // has no logic beyond loading its markup.
            InitializeComponent();
        }
    }
}
