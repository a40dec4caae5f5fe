/*
 * Gives a bookmark detail row a command that opens its document URL through Process.Start, and
 * does nothing when the URL is blank or only whitespace.
 */
using System.Diagnostics;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCBookmarkDetailViewModel : BaseEntityWrapper<MOCBookmarkDetail>
    {
        private RelayCommand _viewAttachment;

        public RelayCommand ViewAttachment
        {
            get
            {
                // The command is built on first read and then cached, so every later read returns
                // the same instance.
                return this._viewAttachment ?? (this._viewAttachment = new RelayCommand(this.ViewSelectedAttachment));
            }
        }

        private void ViewSelectedAttachment()
        {
            if (!string.IsNullOrWhiteSpace(this.BklDocumentUrl))
            {
                Process.Start(this.BklDocumentUrl);
            }
        }
    }
}
