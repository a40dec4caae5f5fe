/*
 * WPF user control whose constructor only builds the element tree described by its paired XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightDetailView : System.Windows.Controls.UserControl
    {
        public FreightDetailView()
        {
            InitializeComponent();
        }
    }
}
