/*
 * Supplies the constructor for a WPF UserControl defined in XAML; all of its content is set up by
 * the markup rather than by code here.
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
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AuditLog;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.AuditLog
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAuditView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAuditView : UserControl
    {
        /// <summary>
        /// Runs whenever the control is created, whether directly from code or from markup.
        /// </summary>
        public CompanyMaintainerCommonAuditView()
        {
            // Parses the XAML and connects its named elements to fields of this class.
            this.InitializeComponent();
        }
    }
}
