/*
 * Backs the tab that shows one landing form's header, its items and the four companies the form
 * names, and opens the edit, confirm and print dialogs for it. The constructor registers for a
 * string message whose token is the parent navigation id followed by "RefreshLandingForm". When
 * that message arrives, Refresh reloads the item collection and starts the detail fetch. That
 * fetch replaces LandingDetails, then loads the four companies in parallel, then picks the
 * supplier header text. Edit and confirm depend on the parameter's status and on the loaded
 * details, so each company fetch ends by re-raising their can-execute state. Cleanup drops the
 * messenger registration and the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using LandingFormType = EvraTo.Framework.InventoryLandingForm.ViewModel.Data.LandingFormType;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class LandingFormTabContentViewModel : TabContentViewModel
    {
        /// <summary>
        /// Invoked after each messenger-driven refresh with the string carried by the message; a
        /// null value means nothing is notified.
        /// </summary>
        public Action<String> RefreshView;

        /// <summary>
        /// Used both as the prefix of the messenger token and as the ParentId handed to the edit
        /// and confirm dialogs, which ties those dialogs to this tab's refresh message.
        /// </summary>
        private String _parentNavigationId;
        private LandingItemEntityCollection _landingItems;
        private LandingFormDetailViewModel _landingDetails;
        private bool _isAttachmentsVisible;
        private bool _isCommentsVisible;
        private String _supplierDetailsHeaderText;

        /// <summary>
        /// Each holds the company loaded for one id on LandingDetails. It is null before loading
        /// and also when that id is blank, and the fetch methods read null as "not loaded yet".
        /// </summary>
        private CompanyEntityDetailsViewModel _landedWithCompanyDetails;
        private CompanyEntityDetailsViewModel _forwardingCompanyDetails;
        private CompanyEntityDetailsViewModel _supplierCompanyDetails;
        private CompanyEntityDetailsViewModel _receivingCompanyDetails;

        private ProgressIndicator _progress;

        private RelayCommand _editCommand;

        private RelayCommand _confirmLandingFormCommand;
        private RelayCommand _showAttachmentsCommand;
        private RelayCommand _showCommentsCommand;
        private RelayCommand _printPackageDetailsCommand;

        public LandingItemEntityCollection LandingItems
        {
            get { return _landingItems; }
            set { Set(() => LandingItems, ref _landingItems, value); }
        }


        public LandingFormDetailViewModel LandingDetails
        {
            get { return _landingDetails; }
            set { Set(() => LandingDetails, ref _landingDetails, value); }
        }

        /// <summary>
        /// VesselId and LfdId come straight from the navigation parameter and are null when it is;
        /// GetLandingFormDetail then skips the service call.
        /// </summary>
        public String VesselId
        {
            get { return _parameter?.VesselId; }
        }

        public String LfdId
        {
            get { return _parameter?.LfdId; }
        }

        public bool IsAttachmentsVisible
        {
            get { return _isAttachmentsVisible; }
            set
            {
                Set(() => IsAttachmentsVisible, ref _isAttachmentsVisible, value);
            }
        }

        public bool IsCommentsVisible
        {
            get { return _isCommentsVisible; }
            set
            {
                Set(() => IsCommentsVisible, ref _isCommentsVisible, value);
            }
        }

        public string SupplierDetailsHeaderText
        {
            get { return _supplierDetailsHeaderText; }
            set { Set(() => SupplierDetailsHeaderText, ref _supplierDetailsHeaderText, value); }
        }

        public CompanyEntityDetailsViewModel LandedWithCompanyDetails
        {
            get { return _landedWithCompanyDetails; }
            set { Set(() => LandedWithCompanyDetails, ref _landedWithCompanyDetails, value); }
        }

        public CompanyEntityDetailsViewModel ForwardingCompanyDetails
        {
            get { return _forwardingCompanyDetails; }
            set { Set(() => ForwardingCompanyDetails, ref _forwardingCompanyDetails, value); }
        }

        public CompanyEntityDetailsViewModel SupplierCompanyDetails
        {
            get { return _supplierCompanyDetails; }
            set { Set(() => SupplierCompanyDetails, ref _supplierCompanyDetails, value); }
        }

        public CompanyEntityDetailsViewModel ReceivingCompanyDetails
        {
            get { return _receivingCompanyDetails; }
            set { Set(() => ReceivingCompanyDetails, ref _receivingCompanyDetails, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Commands are created on first read. RaiseCommandChanges raises only for commands that
        /// already exist, so nothing is built just to be refreshed.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        public RelayCommand ConfirmLandingFormCommand
        {
            get
            {
                return _confirmLandingFormCommand
                    ?? (_confirmLandingFormCommand = new RelayCommand(ConfirmLandingForm, CanConfirmLandingForm));
            }
        }

        public RelayCommand ShowAttachmentsCommand
        {
            get
            {
                return _showAttachmentsCommand
                    ?? (_showAttachmentsCommand = new RelayCommand(ShowAttachments, CanShowAttachments));
            }
        }

        public RelayCommand ShowCommentsCommand
        {
            get
            {
                return _showCommentsCommand
                    ?? (_showCommentsCommand = new RelayCommand(ShowComments, CanShowComments));
            }
        }

        public RelayCommand PrintPackageDetailsCommand
        {
            get
            {
                return _printPackageDetailsCommand
                    ?? (_printPackageDetailsCommand = new RelayCommand(PrintPackageDetails, CanPrintPackageDetails));
            }
        }

        /// <summary>
        /// The token built here from _parentNavigationId is rebuilt from the same field in Cleanup
        /// to unregister. IsCommentsVisible starts true, so the comments panel is the one shown
        /// before either toggle command runs. The item collection is created here, but nothing is
        /// fetched until Refresh.
        /// </summary>
        public LandingFormTabContentViewModel(INavigationContext context, LandingFormDetailResponseViewModel parameter, String parentNavigationId)
            : base(context, parameter)
        {
            _parentNavigationId = parentNavigationId;
            Messenger.Default.Register<String>(this, $"{_parentNavigationId}RefreshLandingForm", RefreshList);
            IsCommentsVisible = true;
            InitialiseLandingItems();
        }

        /// <summary>
        /// Parameterless constructor for the designer. Outside design mode it leaves LandingItems
        /// and LandingDetails null.
        /// </summary>
        public LandingFormTabContentViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null)
        {
            if (IsInDesignMode)
            {
                LandingItems = new LandingItemEntityCollection();
                LandingDetails = new LandingFormDetailViewModel(new LandingFormDetail { Description = "Repair Walves" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// GetLandingFormDetail runs up to its first await and returns its task, so
        /// RaiseCommandChanges here sees the LandingDetails from before this refresh. The company
        /// fetches raise again once new data arrive.
        /// </summary>
        public override void Refresh()
        {
            RefreshLandingItems();
            var getLandingFormDetail = GetLandingFormDetail();
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_confirmLandingFormCommand != null)
            {
                _confirmLandingFormCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Editing needs status New and a non-blank landing type, and a ReturnOfGoods form also
        /// needs Permission on the module security key; any other type skips that check. Example:
        /// status New with LandingToWarehouse gives true, while the same form with ReturnOfGoods
        /// and no permission gives false. Until details load, LandingDetails is null or has a blank
        /// type, so the result is false.
        /// </summary>
        private bool CanEdit()
        {
            return _parameter != null &&
                _parameter.StatusId == LandingFormStatus.New.GetKeyValue() &&
                LandingDetails != null && !String.IsNullOrWhiteSpace(LandingDetails.MlaIdLandingType) &&
                (LandingDetails.MlaIdLandingType != LandingFormType.ReturnOfGoods.GetKeyValue() ||
                            VMService.ModuleService.GetSecurityKey("InventoryLandingForm", "D54B4C63-D54D-454A-8DF0-88EB0C9F3D7D").Permission);
        }

        private void Edit()
        {
            // The landing type is read with ?. and would be null if details were missing, but
            // CanEdit already requires a non-blank type before the command can run.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext,
                new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = VesselId, LfdId = LfdId , LandingFormTitle = GetLandingFormTitle(), LandingTypeId = LandingDetails?.MlaIdLandingType });
        }

        /// <summary>
        /// Confirm looks only at the parameter's status and does not wait for LandingDetails to
        /// load.
        /// </summary>
        private bool CanConfirmLandingForm()
        {
            return _parameter != null &&
                _parameter.StatusId == LandingFormStatus.New.GetKeyValue();
        }

        private void ConfirmLandingForm()
        {
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateConfirmLandingFormDialog(NavigationContext,
                new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = VesselId, LfdId = LfdId, LandingFormTitle = GetLandingFormTitle() });
        }

        /// <summary>
        /// Joins the two fields with one space; for example ReferenceNumber "LF-12" and Description
        /// "Spares" give "LF-12 Spares". A null parameter yields null, not an empty string.
        /// </summary>
        private String GetLandingFormTitle()
        {
            if (_parameter != null)
            {
                return _parameter.ReferenceNumber + " " + _parameter.Description;
            }

            return null;
        }

        /// <summary>
        /// Builds the collection only once, passing the parameter's landing type and null for the
        /// fourth argument.
        /// </summary>
        private void InitialiseLandingItems()
        {
            if (_landingItems == null)
            {
                LandingItems = new LandingItemEntityCollection(NavigationContext, VesselId, LfdId, null, _parameter?.MlaIdLandingType);
            }
        }

        /// <summary>
        /// The ids are re-applied before Refresh so the collection queries the vessel and form the
        /// parameter currently holds.
        /// </summary>
        private void RefreshLandingItems()
        {
            if (_landingItems != null)
            {
                _landingItems.SetParameters(VesselId, LfdId);
                _landingItems.Refresh();
            }
        }


        /// <summary>
        /// Resets the item collection, then fetches the detail only when both ids are non-blank,
        /// and treats cancellation as no result. The busy count is released in finally whatever
        /// happens. When the fetch finishes normally or is cancelled, LandingDetails is always
        /// replaced, with an empty view model if nothing came back, so the company fetches and
        /// header logic that follow have an object to read.
        /// </summary>
        private async Task GetLandingFormDetail()
        {
            AddIsBusy();

            _landingItems?.Reset();

            LandingFormDetail result = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(VesselId) && !String.IsNullOrWhiteSpace(LfdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingFormDetail(VesselId, LfdId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                LandingDetails = new LandingFormDetailViewModel(result, NavigationContext);
            }
            else
            {
                LandingDetails = new LandingFormDetailViewModel(NavigationContext);
            }

            // Must come after LandingDetails is assigned, because each company fetch reads its id
            // from the new details.
            await GetCompanyDetailsAsync();

            SetSupplierDetailsHeader();
        }

        /// <summary>
        /// Runs the four fetches concurrently. Task.WhenAll completes when the last one does, and
        /// each fetch adds and removes its own busy mark, so the busy state lasts until all four
        /// are done.
        /// </summary>
        private async Task GetCompanyDetailsAsync()
        {
            if (LandingDetails != null)
            {
                LandedWithCompanyDetails = null;
                ForwardingCompanyDetails = null;
                SupplierCompanyDetails = null;
                ReceivingCompanyDetails = null;
                await Task.WhenAll(
                    GetLandedWithCompanyDetailsAsync(),
                    GetForwardingCompanyDetailsAsync(),
                    GetSupplierCompanyDetailsAsync(),
                    GetReceivingCompanyDetailsAsync());
            }           
        }

        /// <summary>
        /// Chooses the header from the landing type: LandingForCalibration gives the
        /// service-provider text, LandingToWarehouse the warehouse text, and any other non-blank
        /// type the supplier text. A blank type leaves the previous text in place.
        /// </summary>
        private void SetSupplierDetailsHeader()
        {
            if (LandingDetails != null && !String.IsNullOrWhiteSpace(LandingDetails.MlaIdLandingType))
            {
                if (LandingDetails.MlaIdLandingType == LandingFormType.LandingForCalibration.GetKeyValue())
                {
                    SupplierDetailsHeaderText = "Service Provider - Delivery Details";
                }
                else if (LandingDetails.MlaIdLandingType == LandingFormType.LandingToWarehouse.GetKeyValue())
                {
                    SupplierDetailsHeaderText = "Warehouse - Delivery Details";
                }
                else
                {
                    SupplierDetailsHeaderText = "Supplier - Delivery Details";
                }
            }
        }

        /// <summary>
        /// Handler for the messenger token. The argument is only forwarded to RefreshView, and the
        /// reload itself uses the parameter's ids.
        /// </summary>
        private void RefreshList(String lfdId)
        {
            Refresh();

            if (RefreshView != null)
            {
                RefreshView(lfdId);
            }
        }

        private bool CanShowAttachments()
        {
            return true;
        }

        /// <summary>
        /// The attachments and comments panels are shown one at a time; each command sets its own
        /// flag true and the other false.
        /// </summary>
        private void ShowAttachments()
        {
            IsAttachmentsVisible = true;
            IsCommentsVisible = false;
        }

        private bool CanShowComments()
        {
            return true;
        }

        private void ShowComments()
        {
            IsAttachmentsVisible = false;
            IsCommentsVisible = true;
        }

        /// <summary>
        /// A company is fetched only when its id is set and nothing is loaded yet; GetCompanyDetailsAsync
        /// clears the loaded companies first, so a refresh follows the company the form now names.
        /// </summary>
        public async Task GetForwardingCompanyDetailsAsync()
        {
            AddIsBusy();

            CompanyEntityDetails company = null;
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                // LandingDetails is read without a null check; GetCompanyDetailsAsync calls this
                // only after confirming it is set.
                if (!String.IsNullOrWhiteSpace(LandingDetails.ForwardingAgentCmpId) && ForwardingCompanyDetails == null)
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandingDetails.ForwardingAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                ForwardingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            // Re-raised after each fetch, so edit and confirm re-evaluate once details and
            // companies are in place.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Same flow as the forwarding fetch, keyed on SupplierAgentCmpId and filling
        /// SupplierCompanyDetails.
        /// </summary>
        public async Task GetSupplierCompanyDetailsAsync()
        {
            AddIsBusy();

            CompanyEntityDetails company = null;
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                if (!String.IsNullOrWhiteSpace(LandingDetails.SupplierAgentCmpId) && SupplierCompanyDetails == null)
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandingDetails.SupplierAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                SupplierCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            RaiseCommandChanges();
        }


        /// <summary>
        /// Same flow as the forwarding fetch, keyed on ReceivingAgentCmpId and filling
        /// ReceivingCompanyDetails.
        /// </summary>
        public async Task GetReceivingCompanyDetailsAsync()
        {
            AddIsBusy();

            CompanyEntityDetails company = null;
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                if (!String.IsNullOrWhiteSpace(LandingDetails.ReceivingAgentCmpId) && ReceivingCompanyDetails == null)
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandingDetails.ReceivingAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                ReceivingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Same flow as the forwarding fetch, keyed on LandedWithAgentCmpId and filling
        /// LandedWithCompanyDetails.
        /// </summary>
        public async Task GetLandedWithCompanyDetailsAsync()
        {
            AddIsBusy();

            CompanyEntityDetails company = null;
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                if (!String.IsNullOrWhiteSpace(LandingDetails.LandedWithAgentCmpId) && LandedWithCompanyDetails == null)
                {
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandingDetails.LandedWithAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (company != null)
            {
                LandedWithCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            RaiseCommandChanges();
        }

        private bool CanPrintPackageDetails()
        {
            return true;
        }

        /// <summary>
        /// The request carries only the vessel and form ids, with no ParentId or title, unlike the
        /// edit and confirm requests.
        /// </summary>
        private void PrintPackageDetails()
        {
            var request = new LandingFormNavigationParameter { VesselId = VesselId, LfdId = LfdId };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToPrintPackagingDetailsDialogView(NavigationContext, request);
        }

        /// <summary>
        /// Unregisters with the token rebuilt from _parentNavigationId, then cleans up and nulls
        /// the child view models, so any later RefreshLandingItems or Reset call through ?. skips
        /// them. base.Cleanup runs last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<String>(this, $"{_parentNavigationId}RefreshLandingForm", RefreshList);

            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            if (_landingDetails != null)
            {
                _landingDetails.Cleanup();
                _landingDetails = null;
            }

            _editCommand = null;

            base.Cleanup();
        }
    }
}
