/*
 * Code-behind for a WPF user control that only loads its XAML layout on construction.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for DownloadEnvironmentLogbookReportView.xaml
    /// </summary>
    public partial class DownloadEnvironmentLogbookReportView : UserControl
    {
        public DownloadEnvironmentLogbookReportView()
        {
            // InitializeComponent is generated from the XAML; without this call the control would
            // show nothing at runtime.
            InitializeComponent();
        }
    }
}
