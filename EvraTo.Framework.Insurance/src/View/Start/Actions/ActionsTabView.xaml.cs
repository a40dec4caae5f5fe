/*
 * WPF user control declared wholly in its XAML markup.
 */
namespace EvraTo.Framework.Insurance.View.Start.Actions
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ActionsTabView.xaml
    /// </summary>
    public partial class ActionsTabView : UserControl
    {
        public ActionsTabView()
        {
            // Without this call the control is empty.
            this.InitializeComponent();
        }
    }
}
