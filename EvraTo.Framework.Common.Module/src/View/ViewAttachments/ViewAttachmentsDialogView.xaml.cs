/*
 * Code-behind for a user control that only loads its markup, with debug log lines marking entry to
 * and exit from construction. It sets no DataContext, so its bindings use whatever context the
 * hosting element passes down.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments;
using EvraTo.Framework.Resource.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Events;
using System.Windows;
using Telerik.Windows.Controls;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments
{
    /// <summary>
    /// Interaction logic for ViewAttachmentsDialogView.xaml
    /// </summary>
    public partial class ViewAttachmentsDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewAttachmentsDialogView" /> class.
        /// </summary>
        public ViewAttachmentsDialogView()
        {
            ProviderFactory.Logging.Debug("Entered ViewAttachmentsDialogView()");
            InitializeComponent();
            // This line is reached only if loading the markup did not throw.
            ProviderFactory.Logging.Debug("Exited ViewAttachmentsDialogView()");
        }
        #endregion
    }
}
