/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML markup.
 */
namespace EvraTo.Framework.HazOcs.View.Causation
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CausationTabView.xaml
    /// </summary>
    public partial class CausationTabView : UserControl
    {
        public CausationTabView()
        {
            this.InitializeComponent();
        }
    }
}
