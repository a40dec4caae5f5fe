using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Commands;
using EvraTo.Framework.Common.Module.Controller;
using EvraTo.Framework.Common.Module.Event;
using EvraTo.Framework.Common.Module.Events;
using EvraTo.Framework.Common.Module.LocalizedResources;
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
using EvraTo.Framework.Common.Module.Common.Constants;
using EvraTo.Framework.Common.Module.Common.Util;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.DTO.CompanySupplier;
using EvraTo.DataServices.Shared.DTO.AuthUser;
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
        /// Shows related companies as a tree, with buttons to add and delete a contact and to
        /// delete a relation. The tree's x:Name says associated supplier, but it holds the related
        /// companies; code-behind adds nothing, so node data comes from the DataContext.
        /// </summary>
        public CompanyMaintainerCommonRelatedCompaniesView()
        {
            // Creates the tree view and buttons.
            this.InitializeComponent();
        }
    }
}
