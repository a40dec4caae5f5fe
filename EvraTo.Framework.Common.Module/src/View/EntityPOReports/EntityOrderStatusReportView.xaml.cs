/*
 * Code-behind for a WPF user control whose constructor only builds the view from its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntityOrderStatusReportView.xaml
    /// </summary>
    public partial class EntityOrderStatusReportView : UserControl
    {
        public EntityOrderStatusReportView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
