/*
 * Code-behind for a WPF user control; the constructor only loads the layout declared in XAML.
 */
namespace EvraTo.Framework.HazOcs.View.Causation
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DirectCauseSubTabView.xaml
    /// </summary>
    public partial class DirectCauseSubTabView : UserControl
    {
        public DirectCauseSubTabView()
        {
            this.InitializeComponent();
        }
    }
}
