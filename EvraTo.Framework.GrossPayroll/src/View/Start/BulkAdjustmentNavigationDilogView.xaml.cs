/*
 * Code-behind for a WPF view, whose constructor only loads the layout declared in its paired XAML
 * file.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start
{
    using System.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common.Command;
    using EvraTo.Framework.Common.Core;
    using EvraTo.Framework.GrossPayroll.ViewModel.Start;
    /// <summary>
    /// Interaction logic for BulkAdjustmentNavigationDilogView.xaml
    /// </summary>
    public partial class BulkAdjustmentNavigationDilogView
    {
        public BulkAdjustmentNavigationDilogView()
        {
            // Builds the control tree from the XAML, so any named elements are unset until this
            // call returns.
            this.InitializeComponent();
        }
    }
}
