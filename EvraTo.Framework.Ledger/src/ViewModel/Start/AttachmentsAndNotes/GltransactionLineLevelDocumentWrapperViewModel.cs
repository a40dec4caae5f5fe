/*
 * Wraps a general ledger transaction line's attached document for display, exposing a shortened
 * description and a command that opens the file. The command downloads the document through the
 * data service, using identifiers from a lazily built cloud-document view model, and passes the
 * returned local path to Process.Start. A busy marker is added before the download and removed
 * whatever the outcome.
 */
#region Namespace

using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls.detailView;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Resource.Strings;
using EvraTo.Framework.Resource.Views.Controls;
using EvraTo.Framework.Resource.Controls.ListViewBase;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.RadUpload;
using System.Diagnostics;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes
{
    public class GltransactionLineLevelDocumentWrapperViewModel : GltransactionLineLevelDocumentViewModel
    {
        #region Fields
        private CloudDocumentSearchResponseViewModel _cloudDocumentDetailWrapper = null;
        private RelayCommand _viewCommand = null;
        #endregion

        public CloudDocumentSearchResponseViewModel CloudDocumentDetailWrapper
        {
            get
            {
                // Built once on first read from the base's CloudDocumentDetail and navigation
                // context, then reused by Description and View.
                return _cloudDocumentDetailWrapper ?? (_cloudDocumentDetailWrapper = new CloudDocumentSearchResponseViewModel(this.CloudDocumentDetail, this.NavigationContext));
            }
        }

        public string Description
        {
            get
            {
                // Blank or whitespace-only descriptions become null; others lose leading and
                // trailing whitespace, so a leading line break cannot decide the cut below.
                return (string.IsNullOrWhiteSpace(this.CloudDocumentDetailWrapper.DocumentDescription)) ? null : this.CloudDocumentDetailWrapper.DocumentDescription.Trim();
            }
        }
        public string DocumentDescription
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Description))
                {
                    string descriptionTrimmed = null;
                    int returnKeyIndex = Description.IndexOf('\n');
                    // A line break at index 0 or 1 leaves the full text. For "Title\r\nBody" the
                    // break is at 6, so characters 0 to 4 give "Title...", the minus one dropping
                    // the carriage return.
                    if (returnKeyIndex > 1)
                    {
                        descriptionTrimmed = Description.Substring(0, returnKeyIndex - 1) + "...";
                    }
                    return descriptionTrimmed ?? Description;
                }
                else return null;
            }
        }

        public RelayCommand ViewCommand
        {
            // Created once and cached, so every read returns the same command instance.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(this.View)); }
        }

        public GltransactionLineLevelDocumentWrapperViewModel(GltransactionLineLevelDocument entity, INavigationContext context)
            :base(entity,context)
        {

        }

        /// <summary>
        /// This is async void because RelayCommand takes an Action. Exceptions other than
        /// cancellation are caught and written to the debug output.
        /// </summary>
        private async void View()
        {
            this.AddIsBusy();
            try
            {

                string path = string.Empty;
                // Any earlier token is released before a fresh one is created, and the download
                // reads it back through GetCurrentCancellationToken.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();
                var progress = new ProgressIndicator();
                path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = CloudDocumentDetailWrapper.CloudDocumentIdentifier, EtxId = CloudDocumentDetailWrapper.DocumentCateogoryId }, null, this.GetCurrentCancellationToken());
                // An empty or whitespace path skips the launch; otherwise Process.Start is given
                // the path to open the downloaded file.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Diagnostics.Process.Start(path);
                }

            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
            finally
            {
                // The busy state is removed however the download ends.
                this.RemoveIsBusy();
            }
        }
    }
}
