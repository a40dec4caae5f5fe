/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout and adds
 * no behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for BulkImportView.xaml
    /// </summary>
    public partial class BulkImportView : UserControl
    {
        public BulkImportView()
        {
            InitializeComponent();
        }
    }
}
