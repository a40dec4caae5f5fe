/*
 * A WPF user control whose layout comes entirely from its XAML; construction only loads that
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for AddSectionNavigationView.xaml
    /// </summary>
    public partial class AddSectionNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary> 
        public AddSectionNavigationView()
        {
            // Any logic added to this constructor belongs after this call.
            InitializeComponent();
        }
        #endregion    
    }
}
