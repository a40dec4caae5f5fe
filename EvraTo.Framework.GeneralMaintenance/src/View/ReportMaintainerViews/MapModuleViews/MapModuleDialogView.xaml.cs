/*
 * WPF UserControl code-behind; the constructor only calls InitializeComponent, so every element
 * and binding comes from paired XAML.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.MapModuleViews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MapModuleDialogView.xaml
    /// </summary>
    public partial class MapModuleDialogView : UserControl
    {
        public MapModuleDialogView()
        {
            this.InitializeComponent();
        }
    }
}
