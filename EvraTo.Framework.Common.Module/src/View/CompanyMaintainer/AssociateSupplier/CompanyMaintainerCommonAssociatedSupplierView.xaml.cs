/*
 * Backs a WPF UserControl that keeps no state and runs no logic of its own; every element it shows
 * comes from its XAML markup, loaded once for each instance.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.AssociateSupplier
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAssociatedSupplierView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAssociatedSupplierView : UserControl
    {
        /// <summary>
        /// XAML can create the control only through a public parameterless constructor like this
        /// one.
        /// </summary>
        public CompanyMaintainerCommonAssociatedSupplierView()
        {
            // Loads the markup; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
