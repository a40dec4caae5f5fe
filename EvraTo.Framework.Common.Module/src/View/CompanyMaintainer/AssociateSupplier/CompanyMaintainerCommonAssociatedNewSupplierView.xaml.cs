/*
 * Code-behind for a WPF UserControl whose layout and behavior are declared in XAML; constructing
 * it only loads that markup.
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
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.AssociateSupplier
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAssociatedNewSupplierView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAssociatedNewSupplierView : UserControl
    {
        /// <summary>
        /// Public and parameterless, which XAML needs in order to create this control when it
        /// appears as an element in markup.
        /// </summary>
        public CompanyMaintainerCommonAssociatedNewSupplierView()
        {
            // Builds the visual tree from the XAML; named elements stay null until this call
            // returns.
            this.InitializeComponent();
        }
    }
}
