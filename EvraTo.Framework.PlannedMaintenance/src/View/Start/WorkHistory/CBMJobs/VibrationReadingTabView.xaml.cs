/*
 * Code-behind for a WPF UserControl that holds no state and runs no logic beyond loading its
 * paired XAML. All visible content and bindings are declared there. Those bindings are resolved
 * against the DataContext inherited from the parent element.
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
    /// Interaction logic for VibrationReadingTabView.xaml
    /// </summary>
    public partial class VibrationReadingTabView : UserControl
    {
        public VibrationReadingTabView()
        {
            // Parses the compiled markup, builds the child elements and fills the named fields
            // before the control is used.
            InitializeComponent();
        }
    }
}
