/*
 * Code-behind for a WPF user control with no logic of its own; everything it displays is declared
 * in the matching XAML file.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.Resource.Controls;
using System.Windows;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AttachmentsAndLinksTabView.xaml
    /// </summary>
    public partial class AttachmentsAndLinksTabView : UserControl
    {
        public AttachmentsAndLinksTabView()
        {
            // Loads the content declared in the XAML.
            InitializeComponent();
            
        }
    }
}
