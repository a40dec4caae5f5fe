/*
 * Code-behind for a second WPF user control, which builds its XAML-defined layout when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    public partial class UpdateComponentRequestView : UserControl
    {
        public UpdateComponentRequestView()
        {
            InitializeComponent();
        }
    }
}
