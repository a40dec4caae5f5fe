/*
 * WPF user control with no logic in this class part beyond loading its XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for SECAExitNavigationView.xaml
    /// </summary>
    public partial class SECAExitNavigationView : UserControl
    {
        public SECAExitNavigationView()
        {
            // Code added to this constructor should follow this call, since named elements are set
            // here.
            this.InitializeComponent();
        }
    }
}
