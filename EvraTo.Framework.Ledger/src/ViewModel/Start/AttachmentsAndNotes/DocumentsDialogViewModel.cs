/*
 * Drives the add-attachments dialog. Refresh expects a dictionary holding the selected file paths,
 * the company id, the voucher number and the voucher header. The selected files are filtered
 * through LedgerCloudDocumentWrapper.CanUploadFiles, and a LedgerCloudDocumentData is built for
 * the files that are allowed. When no file passes, the dialog closes at once. The data object
 * receives CloseDialog as its callback, and closing is refused while the navigation context is
 * busy.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes {
    public class DocumentsDialogViewModel : BaseNavigationViewModel {
        #region Private Variables
        private LedgerCloudDocumentData _attachment;
        #endregion

        #region Public Properties

        public LedgerCloudDocumentData Attachment
        {
            get { return _attachment; }
            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }

        #endregion

        #region Construction

        public DocumentsDialogViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry")) {
        }

        #endregion
        protected override void Refresh(Object parameter) {
            // A non-dictionary parameter skips straight to base.Refresh. A dictionary missing one
            // of the four keys throws KeyNotFoundException, and a value of the wrong type throws
            // InvalidCastException.
            Dictionary<String, Object> selectedFiles = parameter as Dictionary<String, Object>;
            if (selectedFiles != null) {
                List<String> lstSelectedFiles = (List<String>)selectedFiles["Files"];
                String selectedCoyId = (String)selectedFiles["CoyId"];
                String selectedVoucher = (String)selectedFiles["VoucherNo"];
                GeneralLedgerVoucherHeaderViewModel voucherHeaderViewModel = (GeneralLedgerVoucherHeaderViewModel)selectedFiles["VoucherHeader"];

                //The following is like a chain. We first confirm if its allowed to be uploaded at all
                List<String> lstCanAllow = LedgerCloudDocumentWrapper.CanUploadFiles(lstSelectedFiles.ToArray());
                // Empties the caller's list object, which is the same instance still stored under
                // "Files" in the dictionary passed on below.
                lstSelectedFiles.Clear();
                if (lstCanAllow != null && lstCanAllow.Any()) {
                    lstSelectedFiles = lstCanAllow;
                    // The whole parameter dictionary is passed along with the filtered list.
                    // CloseDialog lets the data object close this dialog when it is done.
                    Attachment = new LedgerCloudDocumentData(NavigationContext, parameter, lstSelectedFiles, CloseDialog);
                } else {
                    Close();
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Closing is blocked while the navigation context is busy, as well as whenever the base
        /// class refuses.
        /// </summary>
        public override Boolean CanClose () {
            return base.CanClose () && NavigationContext != null && !NavigationContext.IsBusy;
        }

        public void CloseDialog () {
            Close();
        }

        #region Cleanup

        /// <summary>
        /// The attachment data is cleaned up and dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup() {
            if (Attachment!=null) {
                Attachment.Cleanup();
                Attachment = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
