/*
 * Code-behind for a XAML view that only loads its declared markup and has no logic here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for UpdateInheritParentCounterView.xaml
    /// </summary>
    public partial class UpdateInheritParentCounterView
    {
        public UpdateInheritParentCounterView()
        {
            // Creates the element tree defined in the matching XAML.
            InitializeComponent();
        }
    }
}
