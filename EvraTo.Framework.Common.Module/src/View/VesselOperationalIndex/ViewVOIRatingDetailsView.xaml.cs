/*
 * WPF code-behind for a user control that loads its XAML layout and then shows, in a named content
 * presenter, the content returned by VesselOperationalIndexTemplateMgmt.getViewRatingDetail.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.CommandBindings.DefaultCommand;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.VesselOperationalIndex
{
    /// <summary>
    /// Interaction logic for ViewVOIRatingDetailsView.xaml
    /// </summary>
    public partial class ViewVOIRatingDetailsView : UserControl
    {
        public ViewVOIRatingDetailsView()
        {
            InitializeComponent();
            // This relies on InitializeComponent having run first to create
            // ContentPresenterTemplateViewModel; each new control gets its own manager instance
            // and content.
            ContentPresenterTemplateViewModel.Content = new VesselOperationalIndexTemplateMgmt().getViewRatingDetail();
        }
    }
}
