/*
 * Technical management user control code-behind; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    public partial class TechnicalManagementView : UserControl
    {
        public TechnicalManagementView()
        {
            InitializeComponent();
        }
    }
}
