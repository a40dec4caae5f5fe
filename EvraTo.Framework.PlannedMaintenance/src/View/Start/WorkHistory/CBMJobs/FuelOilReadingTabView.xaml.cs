/*
 * Code-behind for a WPF UserControl that only loads its paired XAML. Any grids, columns or
 * bindings come from that markup. They bind to whatever DataContext flows down from the element
 * hosting the control.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using CommonServiceLocator;

using View = EvraTo.Framework.Common.View;
using VGridView = EvraTo.Framework.Resource.Controls.VGridView;
using VGridViewNumericColumn = EvraTo.Framework.Resource.Controls.VGridViewNumericColumn;
using VGridViewTemplateColumn = EvraTo.Framework.Resource.Controls.VGridViewTemplateColumn;
using VToolbar = EvraTo.Framework.Resource.Controls.VToolbar;
using VAutoCompleteBox = EvraTo.Framework.Resource.Controls.VAutoCompleteBox;


using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Common = EvraTo.Framework.Common;
using VStorage = EvraTo.Framework.Resource.Controls.Storage;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory.CBMJobs
{
    /// <summary>
    /// Interaction logic for FuelOilReadingTabView.xaml
    /// </summary>
    public partial class FuelOilReadingTabView : UserControl
    {
        public FuelOilReadingTabView()
        {
            // Builds the element tree from the XAML. Before this runs, named elements are still
            // null.
            InitializeComponent();
        }
    }
}
