/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
namespace EvraTo.Framework.Insurance.View.Start.Actions
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ActionsAddEditView.xaml
    /// </summary>
    public partial class ActionsAddEditView : UserControl
    {
        public ActionsAddEditView()
        {
            // Builds the markup tree.
            this.InitializeComponent();
        }
    }
}
