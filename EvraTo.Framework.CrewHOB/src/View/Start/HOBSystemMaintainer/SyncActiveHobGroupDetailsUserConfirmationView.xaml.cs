/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for SyncActiveHobGroupDetailsUserConfirmationView.xaml
    /// </summary>
    public partial class SyncActiveHobGroupDetailsUserConfirmationView : UserControl
    {
        public SyncActiveHobGroupDetailsUserConfirmationView()
        {
            // Loads the compiled markup and creates the named elements its XAML declares.
            InitializeComponent();
        }
    }
}
