/*
 * Tears down the non-PO invoice edit dialog when it is closed. It unregisters its document-merge
 * message handler and calls Cleanup on child lookups, the selected vessel, parent and supplier
 * items and the details view model, then drops those references. It also empties and releases its
 * collections, detaches the invoice header's change handlers, nulls its command fields and resets
 * the dirty flag. Only after all of that does it hand off to the base navigation view model's
 * Cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        public override void Cleanup()
        {
            // The token joins this instance's ID with a fixed suffix, so only this dialog's
            // MergeDocument registration is removed and other open dialogs keep receiving their
            // own document lists.
            Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
            // Each child is told to clean up while this class still holds it, and only then is the
            // reference cleared.
            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (ParentVesselLookup != null)
            {
                ParentVesselLookup.Cleanup();
                ParentVesselLookup = null;
            }

            if (_invoiceLookupRequest != null)
            {
                _invoiceLookupRequest.Cleanup();
            }

            // The file path and dragged-file collections are emptied before being released, so
            // anything else still holding the same list instance sees it empty.
            if (_documentPath != null)
            {
                if (_documentPath.Any())
                {
                    _documentPath.Clear();
                }
                _documentPath = null;
            }

            if (_draggedFiles != null)
            {
                if (_draggedFiles.Any())
                {
                    _draggedFiles.Clear();
                }
                _draggedFiles = null;
            }

            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }

            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            // The invoice header is torn down after the department list, since
            // ContainsInHeaderDepartment reads InvoiceHeader.DepId.
            CleanupInvoice();

            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            if (_selectedParent != null)
            {
                _selectedParent.Cleanup();
                _selectedParent = null;
            }

            if (_supplierLookupSelectedItem != null)
            {
                _supplierLookupSelectedItem.Cleanup();
                _supplierLookupSelectedItem = null;
            }

            if (_invoiceDetailsControlViewModel != null)
            {
                _invoiceDetailsControlViewModel.Cleanup();
                _invoiceDetailsControlViewModel = null;
            }

            if (_projectCodeLookupControl != null)
            {
                _projectCodeLookupControl.Cleanup();
                _projectCodeLookupControl = null;
            }

            if (_accountingCompanyDetails != null)
            {
                _accountingCompanyDetails = null;
            }

            if (_selecetdVcaLine != null)
            {
                _selecetdVcaLine = null;
            }

            // Command instances are released so their delegates no longer keep this view model
            // reachable through these fields.
            _openFileCommand = null;
            _viewDocumentCommand = null;
            _invoiceTypeToggleCommand = null;
            _saveCommand = null;
            _displayBankDetailCommand = null;
            _dropFileCommand = null;
            _projectCode = null;
            _viewCashAccountDocumentCommand = null;
            _viewVCACommand = null;
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            _cloudSearchRes = null;

            _downloadVCADocumentCommand = null;

            // The dirty flag is cleared once all state is gone, and base.Cleanup runs last so the
            // base class tears down after this class's own members.
            ClearIsDirty();

            base.Cleanup();
        }

        /// <summary>
        /// Unsubscribes InvoiceHeader_PropertyChanged from every detail line and from the header
        /// itself before cleaning and dropping the header. This way neither the header nor its
        /// lines keep a handler pointing back at this view model.
        /// </summary>
        void CleanupInvoice()
        {
            if (InvoiceHeader != null)
            {
                // Assumes InvoiceDetails is non-null whenever the header exists; ToList snapshots
                // the lines so ForEach can be used.
                InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged -= InvoiceHeader_PropertyChanged);
                InvoiceHeader.PropertyChanged -= InvoiceHeader_PropertyChanged;
                InvoiceHeader.Cleanup();
                InvoiceHeader = null;
            }
        }

        /// <summary>
        /// Matches a department lookup to the header, so a lookup with Identifier 5 matches when
        /// DepId is 5; InvoiceHeader must not be null, so this cannot be used after CleanupInvoice.
        /// </summary>
        bool ContainsInHeaderDepartment(Lookup x) => x.Identifier == InvoiceHeader.DepId;
    }
}
