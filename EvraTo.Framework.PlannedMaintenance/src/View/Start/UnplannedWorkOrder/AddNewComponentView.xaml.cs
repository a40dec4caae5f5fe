/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    public partial class AddNewComponentView : UserControl
    {
        public AddNewComponentView()
        {
            InitializeComponent();

        }
    }
}
