/*
 * Code-behind for a WPF user control; construction only loads the XAML, so any further content
 * comes from the markup.
 */
#region using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserMapFleetClientVesselView.xaml
    /// </summary>
    public partial class AddEditUserMapFleetClientVesselView : UserControl
    {
        #region -- Constructors -------------------------------------------------------

        public AddEditUserMapFleetClientVesselView()
        {
            // Parses the companion XAML and assigns its named elements to fields of this class.
            InitializeComponent();
        }

        #endregion
    }
}
