/*
 * Declares a WPF UserControl whose layout and interaction are defined in XAML; the code here only
 * loads that markup when an instance is created and keeps no state between uses.
 */
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents;
using EvraTo.Framework.Resource.Support;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerAttachmentAddDialogView.xaml
    /// </summary>
    public partial class CompanyMaintainerAttachmentAddDialogView : UserControl
    {
        /// <summary>
        /// class Construtor
        /// </summary>
        public CompanyMaintainerAttachmentAddDialogView()
        {
            // Loads and connects the XAML content; until it runs the control has no children, so
            // nothing should touch named elements before this call.
            this.InitializeComponent();
        }
    }
}
