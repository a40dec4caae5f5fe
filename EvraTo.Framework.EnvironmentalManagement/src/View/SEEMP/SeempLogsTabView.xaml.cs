namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SeempLogsTabView.xaml
    /// </summary>
    public partial class SeempLogsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeempLogsTabView"/> class.
        /// </summary>
        public SeempLogsTabView()
        {
            // Builds the audit log grid from XAML; nothing must use the grid before this call.
            InitializeComponent();
        }
    }
}
