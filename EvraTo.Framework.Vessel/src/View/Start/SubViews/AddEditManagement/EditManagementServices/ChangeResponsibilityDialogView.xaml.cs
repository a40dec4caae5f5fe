/*
 * Code-behind for a WPF dialog view; constructing it builds the element tree declared in its
 * markup and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.BaseClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.EditManagementServices
{
    /// <summary>
    /// Interaction logic for ChangeResponsibilityDialogView.xaml
    /// </summary>
    public partial class ChangeResponsibilityDialogView
    {
        public ChangeResponsibilityDialogView()
        {
            // Named elements from the markup stay null until this call returns.
            InitializeComponent();
        }

    }
}
