/*
 * Provides only construction for a WPF UserControl whose content is described in XAML; no fields,
 * events or handlers are declared here.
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
    /// Interaction logic for CommonDocumentsAddView.xaml
    /// </summary>
    public partial class CommonDocumentsAddView : UserControl
    {
        /// <summary>
        /// Parameterless so that it can be created from XAML.
        /// </summary>
        public CommonDocumentsAddView()
        {
            // Loads the XAML before the control is used anywhere.
            InitializeComponent();
        }
    }
}
