/*
 * Holds the code-behind of a WPF UserControl; the displayed elements and their arrangement are
 * declared in XAML and created when the constructor runs.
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
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.RelatedCompanies
{
    /// <summary>
    /// Interaction logic for CompanyChildMappingView.xaml
    /// </summary>
    public partial class CompanyChildMappingView : UserControl
    {
        /// <summary>
        /// Public and parameterless so that markup can instantiate the control.
        /// </summary>
        public CompanyChildMappingView()
        {
            // Creates the child elements from the XAML; they exist only after this call returns.
            this.InitializeComponent();
        }
    }
}
