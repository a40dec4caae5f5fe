/*
 * Code-behind for a user control whose only logic is a parameterless constructor that loads the
 * markup between two debug log lines. It assigns no DataContext, so its bindings resolve against
 * the context inherited from whichever element hosts it.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments;
using EvraTo.Framework.Resource.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Events;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Html;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments
{
    /// <summary>
    /// Interaction logic for CommonAttachmentsDialogView.xaml
    /// </summary>
    public partial class CommonAttachmentsDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonAttachmentsDialogView" /> class.
        /// </summary>
        public CommonAttachmentsDialogView()
        {
            ProviderFactory.Logging.Debug("Entered CommonAttachmentsDialogView()");
            // Creates the named elements declared in the markup, so any code touching them must
            // run after this call.
            InitializeComponent();
            ProviderFactory.Logging.Debug("Exited CommonAttachmentsDialogView()");
        }
        #endregion

       
    }
}
