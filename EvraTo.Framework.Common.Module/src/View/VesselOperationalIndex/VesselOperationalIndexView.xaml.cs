/*
 * WPF code-behind for a user control that loads its XAML layout and then fills a named content
 * presenter with content built by a fresh VesselOperationalIndexTemplateMgmt instance, so the
 * displayed detail comes from that helper, not from markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.CommandBindings;
using EvraTo.Framework.Resource.CommandBindings.DefaultCommand;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.VesselOperationalIndex
{
    /// <summary>
    /// Interaction logic for VesselOperationalIndexView.xaml
    /// </summary>
    public partial class VesselOperationalIndexView : UserControl
    {
        public VesselOperationalIndexView()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates the
            // ContentPresenterTemplateViewModel element; assigning earlier would hit a null
            // reference.
            ContentPresenterTemplateViewModel.Content = new VesselOperationalIndexTemplateMgmt().getVesselOperationalIndexDetail();
        }
    }
}
