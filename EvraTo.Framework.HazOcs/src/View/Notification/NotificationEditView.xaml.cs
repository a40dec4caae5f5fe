/*
 * NotificationEditView loads its markup on construction; InitializeComponent ignores repeat calls
 * after loading.
 */
namespace EvraTo.Framework.HazOcs.View.Notification
{
    /// <summary>
    /// NotificationEditView
    /// </summary>
    public partial class NotificationEditView
    {
        public NotificationEditView()
        {
            InitializeComponent();
        }
    }
}
