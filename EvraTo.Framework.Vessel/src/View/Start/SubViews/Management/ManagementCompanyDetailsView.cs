/*
 * WPF code-behind that only loads the control's XAML markup; it adds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementCompanyDetailsView.xaml
    /// </summary>
    public partial class ManagementCompanyDetailsView : UserControl
    {
        public ManagementCompanyDetailsView()
        {
            // Builds the markup's element tree; named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
