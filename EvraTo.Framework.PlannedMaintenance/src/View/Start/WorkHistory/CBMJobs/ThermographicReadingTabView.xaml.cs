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
    /// Interaction logic for ThermographicReadingTabView.xaml
    /// </summary>
    public partial class ThermographicReadingTabView : UserControl
    {
        /// <summary>
        /// The constructor only loads the paired XAML, so this WPF UserControl's content comes
        /// entirely from that markup. Because no DataContext is assigned here, its bindings depend
        /// on the one it inherits when placed inside a parent element.
        /// </summary>
        public ThermographicReadingTabView()
        {
            // This call must come first in the constructor, since it creates the child elements
            // and the named fields that refer to them.
            InitializeComponent();
        }       
    }
}
