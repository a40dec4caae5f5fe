/*
 * WPF user control whose code-behind only constructs the view from its XAML definition.
 */
#region using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Security.View.ApplicationModule
{
    /// <summary>
    /// Interaction logic for MapRoleRightsView.xaml
    /// </summary>
    public partial class MapRoleRightsView : UserControl
    {
        #region -- Constructors -------------------------------------------------------

        public MapRoleRightsView()
        {
            // Without this call none of the markup's elements would appear.
            InitializeComponent();
        }

        #endregion
    }
}
