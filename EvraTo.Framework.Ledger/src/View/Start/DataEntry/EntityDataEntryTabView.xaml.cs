/*
 * Code-behind for a WPF user control whose content comes wholly from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    /// <summary>
    /// Interaction logic for EntityDataEntryTabView.xaml
    /// </summary>
    public partial class EntityDataEntryTabView : UserControl
    {
        public EntityDataEntryTabView()
        {
            // Builds the XAML-declared content; without it the control stays empty.
            InitializeComponent();
        }
    }
}
