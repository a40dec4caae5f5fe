/*
 * Code-behind for a WPF user control that adds no logic beyond loading its markup.
 */
namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// ActionSideDetailsView
    /// </summary>
    public partial class ActionSideDetailsView : System.Windows.Controls.UserControl
    {
        public ActionSideDetailsView()
        {
            InitializeComponent();
        }
    }
}
