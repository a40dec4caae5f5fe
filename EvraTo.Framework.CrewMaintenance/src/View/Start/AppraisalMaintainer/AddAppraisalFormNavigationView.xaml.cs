/*
 * A WPF user control defined by its XAML markup; the code-behind only loads that markup.
 */
using System.Windows.Controls;
using System.Windows.Resources;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for AddAppraisalFormNavigationView.xaml
    /// </summary>
    public partial class AddAppraisalFormNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary> 
        public AddAppraisalFormNavigationView()
        {
            // This must run first: named elements from the XAML stay null until this call loads
            // the markup.
            InitializeComponent();
        }
        #endregion
    }
}
