/*
 * NotificationTabView's constructor must call InitializeComponent, or its named control fields
 * stay null.
 */
namespace EvraTo.Framework.HazOcs.View.Notification
{
    /// <summary>
    /// NotificationTabView
    /// </summary>
    public partial class NotificationTabView
    {
        public NotificationTabView()
        {
            InitializeComponent();
        }
    }
}
