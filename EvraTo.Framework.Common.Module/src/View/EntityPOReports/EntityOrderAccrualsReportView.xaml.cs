/*
 * Code-behind for a WPF user control; the constructor loads the layout declared in the matching
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntityOrderAccrualsReportView.xaml
    /// </summary>
    public partial class EntityOrderAccrualsReportView : UserControl
    {
        public EntityOrderAccrualsReportView()
        {
            // Named elements from the markup stay null until this call has built them.
            InitializeComponent();
        }

    }

}
