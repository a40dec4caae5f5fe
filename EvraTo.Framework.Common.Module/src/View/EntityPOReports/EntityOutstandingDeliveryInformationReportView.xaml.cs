/*
 * Code-behind for a WPF user control with no logic of its own: the constructor only builds the
 * view from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntityOutstandingDeliveryInformationReportView.xaml
    /// </summary>
    public partial class EntityOutstandingDeliveryInformationReportView : UserControl
    {
        public EntityOutstandingDeliveryInformationReportView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
