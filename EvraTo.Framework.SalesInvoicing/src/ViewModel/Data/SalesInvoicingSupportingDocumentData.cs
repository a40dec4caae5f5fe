/*
 * Attachment view model for the supporting documents of one sales invoice. Initialise reads the
 * accounting company and invoice ids from a dictionary parameter. CanUploadFiles screens the
 * chosen files by count, lock state, extension and size, and reports every rejection in a single
 * alert. OnItemCreation wraps each accepted path in a document wrapper that carries those ids.
 * Save does nothing while the view model is busy.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Supporting-document upload view model; the two ids it stores are passed to every document
    /// wrapper it creates.
    /// </summary>
    public class SalesInvoicingSupportingDocumentData : BaseAttachmentViewModel
    {
        private string _accountingCompanyId, _invoiceId;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoicingSupportingDocumentData"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="files">The files</param>
        /// <param name="closeAction">The close action.</param>
        public SalesInvoicingSupportingDocumentData(INavigationContext context, object parameter, List<string> files, Action closeAction, string etxId, Action closeAfterSave)
            : base(context, closeAction, closeAfterSave, files, parameter, default(DocumentFileType), etxId)
        {

        }
        #endregion
        #region override

        /// <summary>
        /// CanUploadFiles
        /// </summary>
        /// <param name="files"></param>
        public override List<string> CanUploadFiles(IEnumerable<string> files)
        {
            // Null or empty input gives an empty list, while too many files gives null, so callers
            // can tell "nothing chosen" from "rejected outright".
            if (files != null && files.Any())
            {
                FileDialogParameters dialogParams = GetDialogParameters();
                dialogParams.FileNames = files.ToArray();
                string msg = string.Empty;
                List<string> canUploadFilesList = new List<string>();
                // The batch limit is 50 files; 51 files rejects the whole batch without checking
                // any of them.
                if (files.Count() <= 50)
                {
                    foreach (var file in files)
                    {
                        var checkCanUpload = true;
                        // Points the shared dialog parameters at the current file before its
                        // checks are run.
                        dialogParams.FileName = file;
                        //file open error
                        var fileInUse = dialogParams.IsFileinUse();
                        // An empty result means the file is not in use; otherwise the returned
                        // text is added to the message as is.
                        if (string.IsNullOrWhiteSpace(fileInUse))
                        {
                            // A wrong extension does not skip the size check, so one file can
                            // collect two messages.
                            if (!dialogParams.ValidateSelectedFileForExtension())
                            {
                                msg += string.Format("File '{0}' is not a acceptable type!", file) + Environment.NewLine;
                                checkCanUpload = false;
                            }
                            // Converts bytes to megabytes; 1048576 bytes is 1 MB.
                            double fileSize = (new FileInfo(file).Length) / 1048576.0;
                            var maxSize = 10.0;
                            // Extensions are matched case-insensitively and include the leading
                            // dot, as FileInfo.Extension returns it; a matching entry replaces the
                            // 10 MB default with its own limit, also converted from bytes.
                            if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(file).Extension.ToLower())))
                            {
                                var extentionDetail = CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == (new FileInfo(file).Extension.ToLower()));
                                if (extentionDetail != null)
                                    maxSize = extentionDetail.CteMaxUploadSize / 1048576.0;
                            }


                            // A 12 MB file with no matching extension entry exceeds the 10 MB
                            // default and is rejected; a 0-byte file is rejected as well.
                            if (fileSize > maxSize)
                            {
                                msg += string.Format("File '{0}' is greater than {1} MB!", file, maxSize) + Environment.NewLine;
                                checkCanUpload = false;
                            }
                            else if (fileSize <= 0)
                            {
                                msg += string.Format("File '{0}' is a 0 byte file!", file) + Environment.NewLine;
                                checkCanUpload = false;
                            }

                        }
                        else
                        {
                            msg += fileInUse;
                            checkCanUpload = false;
                        }
                        if (checkCanUpload)
                        {
                            canUploadFilesList.Add(file);
                        }
                    }
                }
                else
                {
                    ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Information, "Cannot upload more than 50 files!");
                    return null;
                }
                // All rejection reasons are shown together in one alert after the loop, while the
                // accepted files are still returned.
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Information, msg.Trim());
                }
                return canUploadFilesList;
            }

            return new List<string>();
        }

        /// <summary>
        /// Initialises the object.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Initialise(object parameter)
        {
            // A parameter that is not a dictionary leaves both ids null; a dictionary missing
            // either key throws KeyNotFoundException.
            Dictionary<string, object> inputParameters = parameter as Dictionary<string, object>;
            if (inputParameters != null)
            {
                _accountingCompanyId = (string)inputParameters["AccountingCompanyId"];
                _invoiceId = (string)inputParameters["InvoiceId"];
            }
            // The ids are stored before the base initialisation runs.
            base.Initialise(parameter);
        }
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Each file path becomes a wrapper holding the company id, invoice id and extension
            // limits, so Initialise must have run first for the ids to be set.
            var items = new SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>(NavigationContext, files.Select(x => new SalesInvoicingSupportingDocumentWrapper(NavigationContext, _accountingCompanyId, _invoiceId, x, CloudEntityExtensionDetails)));
            // Marks every new wrapper as dirty from the start, so the added documents count as
            // unsaved.
            items.ToList().ForEach(x => x.SetStartMarkDirty());
            return items;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        protected override void Save()
        {
            // Skips the save while a previous operation is still busy, so saves do not overlap.
            if (!IsBusy)
            {
                base.Save();

            }
        }
        #endregion


    }
}
