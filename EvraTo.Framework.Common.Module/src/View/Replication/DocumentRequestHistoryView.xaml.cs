/*
 * Holds a WPF user control that adds no code of its own beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Replication
{
    /// <summary>
    /// Interaction logic for DocumentRequestHistoryView.xaml
    /// </summary>
    public partial class DocumentRequestHistoryView : UserControl
    {
        public DocumentRequestHistoryView()
        {
            this.InitializeComponent();
        }
    }
}
