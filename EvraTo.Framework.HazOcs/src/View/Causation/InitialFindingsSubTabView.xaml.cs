/*
 * Code-behind for a WPF user control laid out in XAML.
 */
namespace EvraTo.Framework.HazOcs.View.Causation
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InitialFindingsSubTabView.xaml
    /// </summary>
    public partial class InitialFindingsSubTabView : UserControl
    {
        public InitialFindingsSubTabView()
        {
            // Builds the visual tree from the compiled markup.
            this.InitializeComponent();
        }
    }
}
