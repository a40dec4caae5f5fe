/*
 * Creates a WPF user control whose layout and content are defined in the matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews
{
    /// <summary>
    /// Interaction logic for DownloadAttachmentsView.xaml
    /// </summary>
    public partial class DownloadAttachmentsView : UserControl
    {
        public DownloadAttachmentsView()
        {
            // Parses the markup and builds the controls; skipping it leaves an empty control.
            this.InitializeComponent();
        }
    }
}
