/*
 * Drives a dialog for adding company-maintainer attachments. Refresh reads the navigation
 * parameters into fields, hands the same parameter to the attachment data object, copies its edit
 * flag, then loads the document types that apply to the company into one list that is reused
 * across loads. Each service call is bracketed by the busy counter, and a cancelled call is
 * swallowed so the earlier data is kept. Cleanup empties and drops the lists and the attachment
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using DocumentType = EvraTo.DataServices.Shared.Enumerations.Common.DocumentType;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerAttachmentAddDialogViewModel : BaseNavigationViewModel
    {
        #region Properties
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        private string _vettingTitleId;
        private List<string> _files;
        private string _companyId;

        private DocumentDetailsDTO _editRequest;
        private List<ApplicableDocumentTypeResponseDTO> _documentType;

        private CompanyMaintainerAttachmentData _attachment;

        private bool _isForEdit;
        #endregion

        /// <summary>
        /// Loads the document types that apply to the current company. It must run after the
        /// parameters have set the company id.
        /// </summary>
        private async Task GetDocumentTypeAsync()
        {
            // CompanyId comes from the parameters, so it is null if no Refresh has supplied it
            // yet.
            var request = new ApplicableDocumentTypeRequest
            {
                CompanyId = _companyId,
                Source = GetDocumentSourceFromConfig(),
            };
            var typeList = new List<ApplicableDocumentTypeResponseDTO>();

            // Empties the existing list in place so the same list instance keeps being used.
            if (DocumentType != null && DocumentType.Any())
            {
                DocumentType.Clear();
            }

            // The list was already emptied above, so it stays empty while the request runs.
            AddIsBusy();

            try
            {
                // A cancelled load leaves typeList as the empty list made above, so the cleared
                // list is not refilled. Other exceptions propagate, but the finally block still
                // removes the busy mark.
                typeList = await VMService.DataService.ShipsureMaintainerService.GetApplicableDocType(request,
                    CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (typeList != null && typeList.Any())
            {
                DocumentType.AddRange(typeList);
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Only a string-keyed dictionary is read. Any key that is absent leaves the earlier
            // value unchanged.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    if (parameters.ContainsKey("VettingTitleId"))
                    {
                        // Convert.ToString turns a null value into an empty string rather than
                        // null.
                        _vettingTitleId = Convert.ToString(parameters["VettingTitleId"]);
                    }
                    if (parameters.ContainsKey("CompanyId"))
                    {
                        // Written to the field directly, so the CompanyId change notification is
                        // not raised here.
                        _companyId = Convert.ToString(parameters["CompanyId"]);
                    }
                    if (parameters.ContainsKey("FilesToUpload"))
                    {
                        // A direct cast, so a value of any other type throws here. The extension
                        // details use 'as' and become null on a mismatch.
                        _files = (List<string>)parameters["FilesToUpload"];
                    }
                    if (parameters.ContainsKey("GetFileEntityExtensionDetails"))
                    {
                        _cloudEntityExtensionDetails = parameters["GetFileEntityExtensionDetails"] as List<CloudEntityExtensionDetail>;
                    }
                }
            }
        }
        private string GetDocumentSourceFromConfig()
        {
            // A missing setting gives a null source in the request.
            var configValue = ConfigurationManager.AppSettings["ShipsureApplicationClientId"];
            return configValue != null ? configValue.ToString() : null;
        }

        private async Task GetDocumentDetailsForEdit(string metadataId, string statusId)
        {
            // Convert.ToInt32 gives 0 for a null statusId and throws for non-numeric text, for
            // example "3" becomes 3. This happens before the busy mark is set, so a throw leaves
            // the counter unchanged.
            var request = new GetDocumentsRequest()
            {
                CompanyId = _companyId,
                DocumentMetaDataId = metadataId,
                DocumentStatus = Convert.ToInt32(statusId)
            };
            var documents = new List<DocumentDetailsDTO>();
            AddIsBusy();

            try
            {
                documents = await VMService.DataService.ShipsureMaintainerService.GetCompanyDocumentList(request,
                    CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (documents != null && documents.Any())
            {
                // Only the first returned document is kept. No results or a cancelled call leave
                // the previous value, which starts as the empty object from Initialise.
                _editRequest = documents.FirstOrDefault();
            }
        }

        #region Overrides

        protected override async void Refresh(object parameter)
        {
            // Parameters are read before the attachment is initialised and before document types
            // load, because the type request needs the company id.
            ExtractParameters(parameter);

            // The attachment reads its own keys from the same raw parameter, including the edit
            // flag and the refresh callback.
            _attachment.Initialise(parameter);

            // The flag follows the attachment's parsing, so it keeps its previous value when the
            // key is absent.
            _isForEdit = _attachment.IsForEditDocument;

            await GetDocumentTypeAsync();
        }

        protected override void Initialise()
        {
            // Starts with an empty list so later loads can clear and fill it.
            DocumentType = new List<ApplicableDocumentTypeResponseDTO>();
            _editRequest = new DocumentDetailsDTO();
        }

        public override void Cleanup()
        {
            if (_documentType != null)
            {
                _documentType.Clear();
                _documentType = null;
            }

            if (_attachment != null)
            {
                _attachment.Cleanup();
                _attachment = null;
            }

            if (_files != null)
            {
                // Clear empties the very list passed in the parameters, because it was cast rather
                // than copied, so the caller's list is emptied too.
                _files.Clear();
                _files = null;
            }

            _editRequest = null;

            base.Cleanup();
        }
        #endregion

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                // Raises the change notification only when the value is set through this property.
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public List<ApplicableDocumentTypeResponseDTO> DocumentType
        {
            get { return _documentType; }
            set
            {
                // Replacing the list notifies bindings, but clearing or adding items in the load
                // above changes the same instance without a notification.
                _documentType = value;
                RaisePropertyChanged(() => DocumentType);
            }
        }
    }
}
