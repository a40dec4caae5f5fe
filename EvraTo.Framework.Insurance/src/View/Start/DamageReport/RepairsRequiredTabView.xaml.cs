/*
 * Code-behind for a WPF user control; everything it shows is declared in XAML.
 */
namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RepairsRequiredTabView.xaml
    /// </summary>
    public partial class RepairsRequiredTabView : UserControl
    {
        public RepairsRequiredTabView()
        {
            // Loads that XAML at construction.
            this.InitializeComponent();
        }
    }
}
