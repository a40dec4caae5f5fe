/*
 * Code-behind for another XAML-defined WPF user control with no added logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    /// <summary>
    /// Interaction logic for SaveDataEntryDialogView.xaml
    /// </summary>
    public partial class SaveDataEntryDialogView : UserControl
    {
        public SaveDataEntryDialogView()
        {
            // Loads the XAML markup and connects any named elements.
            InitializeComponent();
        }
    }
}
