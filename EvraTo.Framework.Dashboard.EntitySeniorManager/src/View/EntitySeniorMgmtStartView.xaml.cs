/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined layout.
 */
namespace EvraTo.Framework.Dashboard.EntitySeniorManager.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntitySeniorMgmtStartView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtStartView : UserControl
    {
        public EntitySeniorMgmtStartView()
        {
            // Loads the control's XAML content; without this call the control shows none of its
            // markup.
            this.InitializeComponent();
        }
    }
}
