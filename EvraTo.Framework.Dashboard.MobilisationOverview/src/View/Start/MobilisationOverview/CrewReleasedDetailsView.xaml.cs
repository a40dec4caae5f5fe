/*
 * Code-behind for a WPF user control whose content is declared in the paired XAML and loaded when
 * the control is constructed.
 */
#region usings

using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.ViewResource;
using Telerik.Windows.Controls.GridView;

#endregion

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview 
{
    /// <summary>
    /// Interaction logic for CrewReleasedDetailsView.xaml
    /// </summary>
    public partial class CrewReleasedDetailsView : System.Windows.Controls.UserControl
    {
        #region contructor

        public CrewReleasedDetailsView()
        {
            // Parses the compiled XAML and connects the named fields; each new instance runs it
            // once.
            InitializeComponent();
        }
        #endregion
    }
}
