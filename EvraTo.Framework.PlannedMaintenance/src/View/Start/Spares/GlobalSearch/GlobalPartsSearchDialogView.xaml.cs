/*
 * WPF user control code-behind that holds no logic; its content is defined in the XAML half of
 * this partial class.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.GlobalSearch
{
    using System.Windows.Controls;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.GlobalSearch;

    /// <summary>
    /// Interaction logic for GlobalPartsSearchDialogView.xaml
    /// </summary>
    public partial class GlobalPartsSearchDialogView : UserControl
    {
        public GlobalPartsSearchDialogView()
        {
            // Loads the compiled XAML and attaches its elements to this instance.
            InitializeComponent();
        }
    }
}
