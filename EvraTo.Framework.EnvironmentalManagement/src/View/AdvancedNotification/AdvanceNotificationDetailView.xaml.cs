/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AdvancedNotification
{
    /// <summary>
    /// Interaction logic for AdvanceNotificationDetailView.xaml
    /// </summary>
    public partial class AdvanceNotificationDetailView : UserControl
    {
        public AdvanceNotificationDetailView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
