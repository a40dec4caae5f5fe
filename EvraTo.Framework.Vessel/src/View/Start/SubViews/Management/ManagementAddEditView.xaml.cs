/*
 * WPF user control whose code-behind adds nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    public partial class ManagementAddEditView : UserControl
    {
        public ManagementAddEditView()
        {
            InitializeComponent();
        }
    }
}
