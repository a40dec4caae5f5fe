/*
 * Holds no behaviour of its own; the control's content comes from its XAML.
 */
#region using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserLogsTabView.xaml
    /// </summary>
    public partial class AddEditUserLogsTabView : UserControl
    {      
        public AddEditUserLogsTabView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
