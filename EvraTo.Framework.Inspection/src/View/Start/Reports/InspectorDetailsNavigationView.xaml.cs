using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for InspectorDetailsNavigationView.xaml
    /// </summary>
    public partial class InspectorDetailsNavigationView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="InspectorDetailsNavigationView"/> class.
        /// </summary>
        public InspectorDetailsNavigationView()
        {
            // The date pickers, inspector type combo and PDF/Excel radio buttons come from the
            // XAML, so any code that touches them must run after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
