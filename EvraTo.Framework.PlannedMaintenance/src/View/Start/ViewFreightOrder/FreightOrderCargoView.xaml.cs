/*
 * A WPF user control whose constructor only builds the visuals declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderCargoView : UserControl
    {
        public FreightOrderCargoView()
        {
            // Without this call the control renders empty and its named elements stay null.
            InitializeComponent();
        }
    }
}
