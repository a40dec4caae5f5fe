using System.Windows.Controls;

namespace EvraTo.Framework.Reports.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// The view takes its data context from ViewModelLocator.Start, so a new StartViewModel is
        /// resolved from the container for each instance.
        /// </summary>
        public StartView()
        {
            InitializeComponent();
        }
    }
}
