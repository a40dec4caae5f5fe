/*
 * A WPF user control whose code-behind holds only a constructor, so the markup alone sets its
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CloseWorkOrder
{
    /// <summary>
    /// Interaction logic for CloseWorkOrderDialogView.xaml
    /// </summary>
    public partial class CloseWorkOrderDialogView : UserControl
    {
        public CloseWorkOrderDialogView()
        {
            // InitializeComponent builds the visual tree from XAML and sets any named element
            // fields, so it must run before code touches them.
            InitializeComponent();
        }
    }
}
