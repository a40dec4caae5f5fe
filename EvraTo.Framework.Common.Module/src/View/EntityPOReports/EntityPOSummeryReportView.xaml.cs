/*
 * Code-behind for a WPF user control with no logic of its own: the constructor only builds the
 * view from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntityPOSummeryReportView.xaml
    /// </summary>
    public partial class EntityPOSummeryReportView : UserControl
    {
        public EntityPOSummeryReportView()
        {
            // Loads the XAML-declared elements; any added constructor code that touches them must
            // come after this call.
            InitializeComponent();
        }
    }
}
