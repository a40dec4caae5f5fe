using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest
{
    /// <summary>
    /// Interaction logic for HSEQWorkAndRestDetailsView.xaml
    /// </summary>
    public partial class HSEQWorkAndRestDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HSEQWorkAndRestDetailsView class with the default settings.
        /// </summary>
        public HSEQWorkAndRestDetailsView()
        {
            // Work and rest details view. All of its behaviour is defined in the XAML.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
