/*
 * Code-behind for a WPF user control whose whole layout is declared in its XAML; the class holds
 * no state or logic of its own.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using Telerik.Windows.Controls;
using Unity;
using EvraTo.DataServices.Shared;
using System.Windows;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AddEditComponentHierarchyTabView.xaml
    /// </summary>
    public partial class AddEditComponentHierarchyTabView : UserControl
    {
        public AddEditComponentHierarchyTabView()
        {
            // Builds the elements declared in the matching XAML file.
            InitializeComponent();
        }
    }
}
