/*
 * Loads the extra documents attached to one invoice header and lets the user open any of them.
 * Refresh reads the "InhId" entry from the dictionary passed on navigation, fetches the document
 * list through the finance API and replaces AdditionalDocumentsDetails with it. The download
 * command asks the document service for a local file by the row's EttId and EtxId, then opens that
 * file with the shell. Both requests hold the busy state through a finally block and treat
 * cancellation as no result. Cleanup releases the collection and the lazily built command.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public partial class EntityAdditionalDocumentsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Invoice header id from the last Refresh that had a parameter.
        /// </summary>
        private string _inhId;
        private SpecialisedObservableCollection<InvAdditionalDocumentDetails> _additionalDocumentsDetails;
        private RelayCommand<InvAdditionalDocumentDetails> _downloadInvoiceDocumentCommand;

        public SpecialisedObservableCollection<InvAdditionalDocumentDetails> AdditionalDocumentsDetails
        {
            get { return _additionalDocumentsDetails; }
            set { Set(() => AdditionalDocumentsDetails, ref _additionalDocumentsDetails, value); }
        }

        /// <summary>
        /// Built on first read and reused after that; Cleanup drops it, so a later read would build
        /// a new one.
        /// </summary>
        public RelayCommand<InvAdditionalDocumentDetails> DownloadInvoiceDocumentCommand
        { get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<InvAdditionalDocumentDetails>(DownloadInvoiceDocument)); } }

        /// <summary>
        /// base.Refresh follows the await, so it runs only after the document list has been
        /// fetched; with a null parameter only base.Refresh runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Precondition: the parameter is a dictionary with an "InhId" key; the value is
                // read with as, so a non-string value gives a null id.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _inhId = param["InhId"] as string;
                await GetAdditionalCloudDocsByInhId(_inhId);
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// The list is replaced whenever the service returns a result, even an empty one, so only a
        /// cancelled call leaves the previously shown documents in place.
        /// </summary>
        private async Task GetAdditionalCloudDocsByInhId(string inhId)
        {
            var token = this.CreateCurrentCancelationToken();
            List<InvAdditionalDocumentDetails> result = null;

            // The busy state is paired through finally, so it ends even when the call throws.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetAdditionalCloudDocsByInhId(inhId, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing incase of cancel.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // A new collection is assigned instead of clearing the old one, so Set raises a
                // single property change and the view rebinds to the new list.
                AdditionalDocumentsDetails = new SpecialisedObservableCollection<InvAdditionalDocumentDetails>();
                AdditionalDocumentsDetails.AddRange(result);
            }
        }

        private async void DownloadInvoiceDocument(InvAdditionalDocumentDetails selectedDocument)
        {
            await GetInvoiceDocument(selectedDocument);
        }

        private async Task GetInvoiceDocument(InvAdditionalDocumentDetails selectedDocument)
        {
            // Both ids are needed to request the document; a row missing either is ignored with no
            // message.
            if (!string.IsNullOrEmpty(selectedDocument.EttId) && !string.IsNullOrEmpty(selectedDocument.EtxId))
            {
                string path = null;

                this.AddIsBusy();
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = selectedDocument.EttId, EtxId = selectedDocument.EtxId }, null, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled download leaves path null, so neither the file is opened nor the
                // warning shown.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    if (File.Exists(path))
                    {
                        // Opens the downloaded file with the program the shell associates with its
                        // type.
                        Process.Start(path);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // The collection is cleaned up before the field is dropped, then the base class
            // finishes its own cleanup.
            if (this._additionalDocumentsDetails != null)
            {
                this._additionalDocumentsDetails.Cleanup(); this._additionalDocumentsDetails = null;
            }

            this._downloadInvoiceDocumentCommand = null;

            base.Cleanup();
        }
    }
}
