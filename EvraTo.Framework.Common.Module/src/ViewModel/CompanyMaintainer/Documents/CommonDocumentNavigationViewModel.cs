/*
 * Drives the add/edit document dialog that the document list opens. RefreshAsync reads the
 * parameter dictionary: with a certificate id it loads that certificate for editing, and otherwise
 * it filters the given files through CommonDocumentViewModel.CanUploadFiles. In the add case it
 * creates a CommonDocumentDataViewModel with one item per accepted file. The document category
 * list for the company vetting sub-module is loaded on every refresh. The refresh callback from
 * the dictionary is passed to each created view model, so a save reloads the list that opened the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CommonDocumentNavigationViewModel : BaseNavigationViewModel
    {
        Action _refresh;
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private List<SubModuleCategory> _documentCategoryTypes;
        private CommonDocumentDataViewModel _attachment;
        private bool _isAdding;

        public CommonDocumentNavigationViewModel() : base( "Add Document", "Add Document", new ResourceIcon("NotesGeometry"))
        {

            // Sample data is created for the designer only; at run time the constructor does
            // nothing beyond what the base constructor sets.
            if (IsInDesignMode)
            {
                Attachment = new CommonDocumentDataViewModel(NavigationContext, null,null, null, null);
                DocumentCategoryTypes = new List<SubModuleCategory>();
                DocumentCategoryTypes.Add(new SubModuleCategory()
                {
                    DctId = "GLAS00000042",
                    Category = "Supplier Document of Compliance"

                });
                Attachment.SelectedDocument = new CommonDocumentViewModel(NavigationContext, new CompanyCertificateDocumentDetail()
                {
                    DctId = "GLAS00000042",
                    CertificateName = "Supplier Compliance",
                     ExpiryDate=DateTime.Now.AddMonths(12)
                }, null);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            var data = parameter as Dictionary<string, object>;
            // The token from any earlier refresh is released before a new one is created for this
            // run and passed to both service calls.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (data != null)
            {
                object outValue = null;
                // Missing keys leave the callback and the extension list null.
                _refresh = data.ContainsKey("Action") ? data["Action"] as Action : null;
                _cloudEntityExtensionDetails = data.ContainsKey("CloudEntityExtensionDetail") ? data["CloudEntityExtensionDetail"] as List<CloudEntityExtensionDetail> : null;
                data.TryGetValue("SubModule", out outValue);
               // Categories are loaded for the company vetting sub-module on both the edit path
               // and the add path.
               await SetAttachmentCategoryTypesAsync(EnumsHelper.GetKeyValue(SubModule.CompanyVettingDocuments), token);

                // To Edit Document
                if (data["CceId"] != null)
                {
                    // This branch is reached when CceId holds a value. The dictionary must contain
                    // the CceId key, since the indexer throws when it is absent.
                    Title = "Edit Document";
                    IsAdding = false;

                    // A null result shows an error and closes the dialog instead of opening an
                    // empty editor.
                    var companyCertificate = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyCertificateForEdit((string)data["CceId"], token).WithCatchCancellation();
                    if (companyCertificate != null)
                    {
                        // The data view model gets no files here; the loaded certificate becomes
                        // its single selected document.
                        this.Attachment = new CommonDocumentDataViewModel(NavigationContext, data, null, CloseAfterSave,_refresh);

                        var Document = new CommonDocumentViewModel(NavigationContext, companyCertificate,_refresh);
                        Document.AddValidationRules();
                        Attachment.SelectedDocument = Document;

                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
                        this.Close();
                    }

                }
                // To add new documents
                else
                {
                    IsAdding = true;


                    // The Files key must be present and hold a List<string>, or the cast throws.
                    // An empty list leaves Attachment unset and the dialog open.
                    var files = (List<string>)data["Files"];

                    if (files.Any())
                    {
                        AddIsDirty();
                        var validFiles = CommonDocumentViewModel.CanUploadFiles(files.ToArray());
                        // The list in the dictionary is emptied after validation, so the caller's
                        // list no longer holds the names.
                        files.Clear();

                        if (validFiles != null && validFiles.Any())
                        {

                            // Each accepted file becomes one document item, and each item is then
                            // marked dirty as new content.
                            Attachment = new CommonDocumentDataViewModel(NavigationContext, data, validFiles, CloseAfterSave,_refresh);
                            Attachment.Items.Where(x => x is CommonDocumentViewModel).ToList().ForEach(x => ((CommonDocumentViewModel)x).AddIsDirty());
                        }
                        else
                        {
                            // No file passed CanUploadFiles, so the dialog closes without showing
                            // the editor.
                            this.CloseAfterSave();
                        }
                    }
                }
            }
        }

        public override bool CanClose()
        {
            // The dialog cannot close while a load is running.
            return !IsBusy;
        }

        private async Task SetAttachmentCategoryTypesAsync(string subModule, CancellationToken token)
        {
            // The busy count is raised here and lowered in finally, so a cancelled or failed call
            // still leaves it balanced.
            AddIsBusy();
            try
            {
                var request = new SubModuleCategoryRequest();
                request.SubModuleId = subModule;
                DocumentCategoryTypes = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // Attachment is cleaned up before it is dropped; the category list and callback are
            // then released before the base cleanup.
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }
            if (_documentCategoryTypes != null)
            {
                _documentCategoryTypes.Clear();
                _documentCategoryTypes = null;
            }
            _refresh = null;
            base.Cleanup();
        }

        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get { return _documentCategoryTypes; }
            set
            {
                _documentCategoryTypes = value;
                RaisePropertyChanged(() => DocumentCategoryTypes);
            }
        }

        public CommonDocumentDataViewModel Attachment
        {
            get { return _attachment; }
            set
            {
                _attachment = value;
                RaisePropertyChanged(() => Attachment);
            }
        }

        public bool IsAdding
        {
            get { return _isAdding; }
            set
            {
                _isAdding = value;
                RaisePropertyChanged(() => IsAdding);
            }
        }
    }
}
