/*
 * WPF user control code-behind; its constructor only builds the layout declared in XAML.
 */
namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// ActionsTabView
    /// </summary>
    public partial class ActionsTabView : System.Windows.Controls.UserControl
    {
        public ActionsTabView()
        {
            InitializeComponent();
        }
    }
}
