/*
 * WPF user control for a tab; all its content and bindings come from its XAML, not this class.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefectAdditionalJobTabView.xaml
    /// </summary>
    public partial class DefectAdditionalJobTabView : UserControl
    {
        public DefectAdditionalJobTabView()
        {
            // Loading the XAML here gives the control its child elements before the tab shows it.
            this.InitializeComponent();
        }
    }
}
