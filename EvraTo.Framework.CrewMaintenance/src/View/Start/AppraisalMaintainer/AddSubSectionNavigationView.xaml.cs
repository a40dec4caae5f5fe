/*
 * Code-behind for a WPF user control; everything it shows and binds is declared in the paired
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for AddSubSectionNavigationView.xaml
    /// </summary>
    public partial class AddSubSectionNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary> 
        public AddSubSectionNavigationView()
        {
            // Builds the visual tree from the XAML before the control is used.
            InitializeComponent();
        }
        #endregion    
    }
}
