/*
 * Code-behind for a WPF user control that adds no logic of its own; its content and bindings come
 * from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.EngineCategoryMaintainer
{
    /// <summary>
    /// Interaction logic for EngineCategoryMaintainerStartItemView.xaml
    /// </summary>
    public partial class EngineCategoryMaintainerStartItemView : UserControl
    {
        public EngineCategoryMaintainerStartItemView()
        {
            InitializeComponent();
        }
    }
}
