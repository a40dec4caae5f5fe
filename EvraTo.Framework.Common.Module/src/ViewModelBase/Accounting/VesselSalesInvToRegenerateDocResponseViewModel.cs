/*
 * Drives a company row on a document-regeneration screen, and one child row of the same type for
 * each of the company's locked invoices. The constructor builds the children and subscribes the
 * parent to each child's SetAllInvoiceSelected delegate, so that child selections can update the
 * parent's select-all flag; CheckRegenerateDocInv pushes that flag the other way, onto every
 * child. RegenerateDocCommand asks for confirmation and then sends the selected invoice ids to the
 * accounts service. On a non-empty result it shows a success alert and passes the result to
 * RefreshAfterDocIsGenerated. Cleanup detaches both delegates, cleans the child list and drops the
 * cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class VesselSalesInvToRegenerateDocResponseViewModel : BaseEntityWrapper<VesselConsLockedInvWithoutBatchResponse>
    {
        #region Regenerate Doc-User Control buttons hide/show        

        private RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> _showCoyRegenerateDocReqListCommand;
        public RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> ShowCoyRegenerateDocReqListCommand
        {
            get
            {
                // The command is created on first access and then reused. Cleanup sets the field
                // back to null, so a later access builds a new one.
                return _showCoyRegenerateDocReqListCommand ??
                    (_showCoyRegenerateDocReqListCommand = new RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel>(ShowCoyRegenerateDocReqList));
            }
        }

        private RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> _hideCoyRegenerateDocReqListCommand;
        public RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> HideCoyRegenerateDocReqListCommand
        {
            get
            {
                return _hideCoyRegenerateDocReqListCommand ??
                    (_hideCoyRegenerateDocReqListCommand = new RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel>(HideCoyRegenerateDocReqList));
            }
        }

        private RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> _checkRegenerateDocInvCommand;
        public RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> CheckRegenerateDocInvCommand
        {
            get
            {
                return _checkRegenerateDocInvCommand ??
                    (_checkRegenerateDocInvCommand = new RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel>(CheckRegenerateDocInv));
            }
        }

        /// <summary>
        /// A child row invokes this delegate; the parent attaches
        /// SetAllInvoiceSelectedOnSingleInvoiceSelection to it, so the parent recomputes its header
        /// flag from every child.
        /// </summary>
        public delegate void SetAllInvSelectChanged();
        public SetAllInvSelectChanged SetAllInvoiceSelected;
        #endregion Regenerate Doc-User Control buttons hide/show  

        #region Regenerate Doc
        /// <summary>
        /// The handler receives the non-empty string that the regenerate call returned, passed on
        /// as the batch id.
        /// </summary>
        public delegate void RefreshAfterDocGenerated(string batchId);
        public RefreshAfterDocGenerated RefreshAfterDocIsGenerated;

        private RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> _regenerateDocCommand;
        public RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel> RegenerateDocCommand
        {
            get
            {
                // Only this command has a can-execute check, which is why RaiseCommandChanges
                // refreshes it whenever the selection changes.
                return _regenerateDocCommand ??
                    (_regenerateDocCommand = new RelayCommand<VesselSalesInvToRegenerateDocResponseViewModel>(RegenerateDocuments, CanRegenerateDocuments));
            }
        }
        #endregion

        #region CTors
        /// <summary>
        /// Child rows are built through this same constructor with a null list and a null
        /// messenger, so they get no child list of their own and no refresh handler. Only the
        /// parent wires up the children.
        /// </summary>
        public VesselSalesInvToRegenerateDocResponseViewModel(VesselConsLockedInvWithoutBatchResponse entity,
            EvraTo.Framework.Common.Services.INavigationContext context,
            List<VesselConsLockedInvWithoutBatchResponse> regenerateDocList,
            RefreshAfterDocGenerated sendRequestMessenger,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // With a null or empty list, RegenerateDocList stays null and
            // RefreshAfterDocIsGenerated is not attached. CanRegenerateDocuments then always
            // returns false for this row.
            if (regenerateDocList != null && regenerateDocList.Any())
            {
                this.RegenerateDocList = new SpecialisedObservableCollection<VesselSalesInvToRegenerateDocResponseViewModel>(
                    regenerateDocList.Select(y => new VesselSalesInvToRegenerateDocResponseViewModel(y, NavigationContext, null, null, false)));
                if (RegenerateDocList != null)
                {
                    // Register All Record selection changes
                    foreach (VesselSalesInvToRegenerateDocResponseViewModel item in RegenerateDocList)
                    {
                        item.SetAllInvoiceSelected += this.SetAllInvoiceSelectedOnSingleInvoiceSelection;
                    }
                }

                // The handler is attached only when there are invoices; a row without invoices
                // never reports back after generation.
                this.RefreshAfterDocIsGenerated += sendRequestMessenger;
            }
        }

        #endregion

        #region Generate doc methods
        /// <summary>
        /// Returns true only when there is an entity and at least one child is selected. For
        /// example, three children with one ticked gives true; none ticked gives false.
        /// </summary>
        private bool CanRegenerateDocuments(VesselSalesInvToRegenerateDocResponseViewModel salesInvDoc)
        {
            if (salesInvDoc == null || salesInvDoc.Entity == null
                || salesInvDoc.RegenerateDocList == null || !salesInvDoc.RegenerateDocList.Any(x => x.IsSelectInv))
            {
                return false;
            }

            return true;
        }

        private void RegenerateDocuments(VesselSalesInvToRegenerateDocResponseViewModel salesInvDoc)
        {
            DialogParameters parameter = new DialogParameters()
            {
                Content = @"Are you sure you want to regenerate document for selected invoice(s)/credit note(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (returnValue) =>
                {
                    // Only a boxed true from the dialog starts the request. A null, false or any
                    // other return value leaves everything unchanged.
                    if (object.Equals(returnValue, true))
                    {
                        RegenerateDocumentsAsync(salesInvDoc);
                    }
                }
            };
            this.VMService.DialogService.Confirm(parameter);
        }

        private async void RegenerateDocumentsAsync(VesselSalesInvToRegenerateDocResponseViewModel salesInvDoc)
        {
            // The check runs again here because the selection can change while the confirmation
            // dialog is open.
            if (this.CanRegenerateDocuments(salesInvDoc))
            {
                // Any token left from an earlier call is released before a new one is created for
                // this request.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // Prepare request to regenerate doc for selected invoices        
                IssueSalesInvoiceBatchRequest issueRequest = new IssueSalesInvoiceBatchRequest()
                {
                    AccountingCompanyId = salesInvDoc.Entity.CoyId,
                    InvoiceIds = salesInvDoc.RegenerateDocList.Where(y => y.IsSelectInv).Select(x => x.Entity.InvoiceId).ToList()
                };

                // AddIsBusy and RemoveIsBusy are paired through the finally block, so the busy
                // state is removed even when the call throws.
                this.AddIsBusy();
                string result = null;
                // A cancelled call is swallowed and leaves result null, so it ends in the failure
                // alert below.
                try
                {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.RegenerateConsolidatedSalesDocument(issueRequest, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Success is judged only by a non-empty, non-whitespace returned string.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Show dialog that invoices are regenerated successfully because dialog will be closed from confirm.                  
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Sales invoice regenerate document request successfully sent for processing.");

                    //Refresh The Request List
                    if (this.RefreshAfterDocIsGenerated != null)
                    {
                        this.RefreshAfterDocIsGenerated(result);
                    }
                }
                else
                {
                    // Show dialog that the regenerate request failed.
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Sales invoice regenerate document request failed.");
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The parent's handler for a child's selection change. IsSelectAllInv is true only when
        /// every child is ticked.
        /// </summary>
        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            // Each Invoice Select Click 
            if (this.RegenerateDocList != null && this.RegenerateDocList.Any())
            {
                if (this.RegenerateDocList.All(x => x.IsSelectInv))
                {
                    // If all selected
                    this.IsSelectAllInv = true;
                }
                else
                {
                    this.IsSelectAllInv = false;
                }
            }
            else
            {
                this.IsSelectAllInv = false;
            }

            // Refreshes RegenerateDocCommand, so the button enables as soon as one child is
            // ticked.
            this.RaiseCommandChanges();
        }

        // Check or Uncheck All Invoice from select list
        private void CheckRegenerateDocInv(VesselSalesInvToRegenerateDocResponseViewModel selectedCoy)
        {
            // Copies the header's IsSelectAllInv to every child. It goes through
            // SetInvoiceSelected, which does not invoke SetAllInvoiceSelected, so the parent's
            // flag is not recomputed once per child.
            if (selectedCoy != null && selectedCoy.RegenerateDocList != null && selectedCoy.RegenerateDocList.Any())
            {
                foreach (VesselSalesInvToRegenerateDocResponseViewModel item in selectedCoy.RegenerateDocList)
                {
                    item.SetInvoiceSelected(selectedCoy.IsSelectAllInv);
                }

                // One command refresh on the parent after the loop covers all the changed
                // children.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Writes the backing field directly, then raises the IsSelectInv change and refreshes this
        /// row's commands itself.
        /// </summary>
        private void SetInvoiceSelected(bool setInvoiceSelectValue)
        {
            this._isSelectInv = setInvoiceSelectValue;
            this.RaisePropertyChanged(() => this.IsSelectInv);
            this.RaiseCommandChanges();
        }
        #endregion

        #region Entity Properties        
        private bool _isSelected;
        private bool _isSelectAllInv;
        private bool _isSelectInv;

        private int _reqInvCount;
        #endregion

        #region Observable Child Lists
        private SpecialisedObservableCollection<VesselSalesInvToRegenerateDocResponseViewModel> _regenerateDocList;
        #endregion

        #region Raise Property Changed Methods
        protected override void RaiseCommandChanges()
        {
            // The field is checked rather than the property, so a command that has never been
            // requested is not created just to be refreshed.
            if (this._regenerateDocCommand != null)
            {
                this._regenerateDocCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion
        /// <summary>
        /// The delegates are cleared first, so that the parent and its children stop holding
        /// references to each other and to the screen's refresh handler.
        /// </summary>
        public override void Cleanup()
        {
            this.SetAllInvoiceSelected = null;
            this.RefreshAfterDocIsGenerated = null;
            if (this.RegenerateDocList != null)
            {
                this.RegenerateDocList.Cleanup();
                this.RegenerateDocList = null;
            }

            this._showCoyRegenerateDocReqListCommand = null;
            this._hideCoyRegenerateDocReqListCommand = null;            
            this._checkRegenerateDocInvCommand = null;            
            this._regenerateDocCommand = null;

            base.Cleanup();
        }

        public bool IsSelectAllInv
        {
            get { return _isSelectAllInv; }
            // Raises a change on every assignment, with no equality check. It does not touch the
            // children; CheckRegenerateDocInv does that.
            set
            {
                _isSelectAllInv = value;
                RaisePropertyChanged(() => IsSelectAllInv);
            }
        }

        public bool IsSelectInv
        {
            get { return _isSelectInv; }
            set
            {
                _isSelectInv = value;
                RaisePropertyChanged(() => IsSelectInv);
            }
        }

        public SpecialisedObservableCollection<VesselSalesInvToRegenerateDocResponseViewModel> RegenerateDocList
        {
            get { return _regenerateDocList; }
            set
            {
                _regenerateDocList = value;
                RaisePropertyChanged(() => RegenerateDocList);
            }
        }

        /// <summary>
        /// Expands the company row passed in to show its document regeneration requests; a null argument is ignored.
        /// </summary>
        private void ShowCoyRegenerateDocReqList(VesselSalesInvToRegenerateDocResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Collapses the company row passed in; a null argument is ignored.
        /// </summary>
        private void HideCoyRegenerateDocReqList(VesselSalesInvToRegenerateDocResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
        }
    }
}
