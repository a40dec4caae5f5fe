/*
 * Wraps a WPF UserControl declared in XAML, contributing nothing but the call that loads that
 * markup.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonFederateTabView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonFederateTabView : UserControl
    {
        /// <summary>
        /// XAML can create the control only through a public parameterless constructor such as this
        /// one.
        /// </summary>
        public CompanyMaintainerCommonFederateTabView()
        {
            // Builds the element tree described by the XAML for this instance.
            this.InitializeComponent();
        }
    }
}
