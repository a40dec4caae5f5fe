/*
 * WPF user control whose only code-behind logic loads its XAML markup when the control is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class OfficeSummaryDetailsView : UserControl
    {
        public OfficeSummaryDetailsView()
        {
            // Creates the elements declared in XAML; named fields stay null until this returns.
            InitializeComponent();
        }
    }
}
