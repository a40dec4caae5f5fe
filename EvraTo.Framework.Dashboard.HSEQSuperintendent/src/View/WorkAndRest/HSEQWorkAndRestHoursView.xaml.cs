using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest
{
    /// <summary>
    /// Interaction logic for HSEQWorkAndRestHoursView.xaml
    /// </summary>
    public partial class HSEQWorkAndRestHoursView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HSEQWorkAndRestHoursView class with the default settings.
        /// </summary>
        public HSEQWorkAndRestHoursView()
        {
            // Work and rest hours view. All of its behaviour is defined in the XAML.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
