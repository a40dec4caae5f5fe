/*
 * Code-behind for a WPF UserControl with no logic beyond loading its XAML when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents;
using EvraTo.Framework.Resource.Controller;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CommonDocumentsEditView.xaml
    /// </summary>
    public partial class CommonDocumentsEditView : UserControl
    {
        /// <summary>
        /// Must be public and parameterless so that markup can create the control.
        /// </summary>
        public CommonDocumentsEditView()
        {
            // Must run first; it builds all child elements from the XAML.
            this.InitializeComponent();
        }
    }
}
