/*
 * Code-behind for a WPF user control that has no logic of its own; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// Interaction logic for ComponentMappingTabView.xaml
    /// </summary>
    public partial class ComponentMappingTabView : UserControl
    {
        public ComponentMappingTabView()
        {
            this.InitializeComponent();
        }
    }
}
