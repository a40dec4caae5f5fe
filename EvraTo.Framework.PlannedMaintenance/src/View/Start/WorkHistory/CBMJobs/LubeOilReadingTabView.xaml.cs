/*
 * Code-behind for a WPF UserControl with no behaviour of its own; the constructor only loads the
 * paired XAML. Its bindings use the DataContext inherited from the parent element, because none is
 * set here.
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
    /// Interaction logic for LubeOilReadingTabView.xaml
    /// </summary>
    public partial class LubeOilReadingTabView : UserControl
    {
        /// <summary>
        /// Being parameterless, the constructor lets the control be created directly from XAML
        /// markup by whatever hosts it.
        /// </summary>
        public LubeOilReadingTabView()
        {
            InitializeComponent();
        }
    }
}
