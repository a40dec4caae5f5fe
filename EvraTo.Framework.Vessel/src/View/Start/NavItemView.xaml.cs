/*
 * WPF user control code-behind whose constructor loads the XAML-defined layout.
 */
namespace EvraTo.Framework.Vessel.View.Start
{
    using System.Windows.Controls;

    public partial class NavItemView : UserControl
    {
        public NavItemView()
        {
            this.InitializeComponent();
        }
    }
}
