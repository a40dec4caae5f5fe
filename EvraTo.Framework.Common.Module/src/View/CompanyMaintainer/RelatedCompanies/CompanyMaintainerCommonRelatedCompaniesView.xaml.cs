/*
 * Code-behind for a WPF UserControl that declares no members of its own beyond its constructor;
 * what the control contains is set entirely by its XAML markup, which is loaded on construction.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.RelatedCompanies
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonRelatedCompaniesView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonRelatedCompaniesView : UserControl
    {
        /// <summary>
        /// Required to be public and parameterless for creation from XAML.
        /// </summary>
        public CompanyMaintainerCommonRelatedCompaniesView()
        {
            // Loads the XAML markup into this instance.
            this.InitializeComponent();
        }
    }
}
