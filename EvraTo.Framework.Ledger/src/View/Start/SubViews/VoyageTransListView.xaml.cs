/*
 * Backs a WPF user control whose visual content and bindings come only from its XAML, with no
 * added behaviour in code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls.Base.ViewModel;
using EvraTo.Framework.Resource.Controls.Global.ViewModel;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for VoyageTransListView.xaml
    /// </summary>
    public partial class VoyageTransListView : UserControl
    {
        public VoyageTransListView()
        {
            // Builds the element tree defined in XAML; without this call the control would render
            // empty.
            this.InitializeComponent();
        }
    }
}
