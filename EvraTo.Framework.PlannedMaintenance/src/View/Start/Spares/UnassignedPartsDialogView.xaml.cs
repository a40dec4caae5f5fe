/*
 * WPF user control with no logic beyond loading its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    public partial class UnassignedPartsDialogView : UserControl
    {
        public UnassignedPartsDialogView()
        {
            InitializeComponent();
        }
    }
}
