/*
 * WPF user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesAddEditView.xaml
    /// </summary>
    public partial class SparesAddEditView : UserControl
    {
        public SparesAddEditView()
        {
            // Assigns the named fields and connects any event handlers declared in the XAML.
            InitializeComponent();
        }
    }
}
