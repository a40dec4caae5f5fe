/*
 * Bare WPF user control code-behind; its content comes entirely from markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    /// <summary>
    /// Interaction logic for DataEntryTabView.xaml
    /// </summary>
    public partial class DataEntryTabView : UserControl
    {
        public DataEntryTabView()
        {
            // Loads the markup into this instance.
            InitializeComponent();
        }
    }
}
