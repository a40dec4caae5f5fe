/*
 * Code-behind for a tab user control that holds no logic of its own: its constructor only loads
 * the paired XAML, so the tab's layout comes from the markup.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics.CodeAnalysis;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DockingView;
using Telerik.Windows.Controls.GanttView;
using EvraTo.Framework.Resource.Localization;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource.Manager;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component.LandingBasket
{
    /// <summary>
    /// Interaction logic for LandingBasketWorkOrdersTabView.xaml
    /// </summary>
    public partial class LandingBasketWorkOrdersTabView : UserControl
    {
        public LandingBasketWorkOrdersTabView()
        {
            // Builds the elements declared in the XAML; without this call the control would show
            // nothing.
            this.InitializeComponent();
        }
    }
}
