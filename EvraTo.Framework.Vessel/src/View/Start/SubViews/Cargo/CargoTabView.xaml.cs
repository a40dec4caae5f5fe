/*
 * WPF user control whose content comes from XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    public partial class CargoTabView : UserControl
    {
        public CargoTabView()
        {
            // Without this call the markup-defined content is never loaded.
            this.InitializeComponent();
        }
    }
}
