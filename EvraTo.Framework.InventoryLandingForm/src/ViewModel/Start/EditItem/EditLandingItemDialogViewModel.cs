/*
 * View model for a dialog that edits one landing form item. RefreshAsync reads a
 * LandingFormNavigationParameter, wraps a field-by-field copy of the passed item in a new
 * LandingFormItemDetailViewModel and wires its callbacks. It then loads landing reasons, the
 * vessel header and the required company types in parallel, and only afterwards builds the
 * receiving company lookup from those types. The form-level port and agent taken from the
 * parameter are kept in fields, so the item's receiving port and agent can be filled from them
 * when the user marks them as the same as the landing details. Save validates the item, closes the
 * dialog and sends the item through the default Messenger under a token built from the parent id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using LandingFormType = EvraTo.Framework.InventoryLandingForm.ViewModel.Data.LandingFormType;
namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.EditItem
{
    public class EditLandingItemDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Company type keys split from the MlaParams of the calibration-labs attribute. This stays
        /// null until GetRequiredCompanyTypes finds a matching, non-blank entry.
        /// </summary>
        private List<string> _landedWithCompanyTypes;
        private string _landingFormTitle;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private LandingFormItemDetailViewModel _landingItem;
        private List<MaintenanceAttributeLookup> _landingReasons;
        private CompanyLookupControlViewModel _receivingCompanyLookup;
        private string _landingFormTypeId;
        /// <summary>
        /// Port details of the whole landing form. They are copied into the item only when "same as
        /// landing details" is switched on.
        /// </summary>
        private PortPlanningHeaderDetailViewModel _landingPortDetails;
        /// <summary>
        /// Agent company of the whole landing form. It is copied into the item and the lookup when
        /// "same as landing details" is switched on and this id is not blank.
        /// </summary>
        private string _landingAgentCmpId;
        private string _landingAgentCmpName;
        #endregion

        #region Public Properties
        public string LandingFormTitle
        {
            get { return _landingFormTitle; }
            set { Set(() => LandingFormTitle, ref _landingFormTitle, value); }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public LandingFormItemDetailViewModel LandingItem
        {
            get { return _landingItem; }
            set { Set(() => LandingItem, ref _landingItem, value); }
        }
        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get { return _landingReasons; }
            set { Set(() => LandingReasons, ref _landingReasons, value); }
        }
        public CompanyLookupControlViewModel ReceivingCompanyLookup
        {
            get { return _receivingCompanyLookup; }
            set { Set(() => ReceivingCompanyLookup, ref _receivingCompanyLookup, value); }
        }
        /// <summary>
        /// Compared in ExtractParameters against the calibration landing form type key, and sent as
        /// MlaParam2 when the landing reasons are requested.
        /// </summary>
        public string LandingFormTypeId
        {
            get { return _landingFormTypeId; }
            set { Set(() => LandingFormTypeId, ref _landingFormTypeId, value); }
        }
        public PortPlanningHeaderDetailViewModel LandingPortDetails
        {
            get { return _landingPortDetails; }
            set { Set(() => LandingPortDetails, ref _landingPortDetails, value); }
        }

        public string LandingAgentCmpId
        {
            get { return _landingAgentCmpId; }
            set { Set(() => LandingAgentCmpId, ref _landingAgentCmpId, value); }
        }

        public string LandingAgentCmpName
        {
            get { return _landingAgentCmpName; }
            set { Set(() => LandingAgentCmpName, ref _landingAgentCmpName, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access. The enabled state comes from CanSave and is re-evaluated
        /// whenever RaiseCommandChanges runs, which happens on every property change of the landing
        /// item.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion
        #region Constructor
        public EditLandingItemDialogViewModel() : base("Edit Landing Item", "Edit landing item dialog.")
        {
            // Sample values used only in design mode, so the designer has an item and a lookup to
            // render. At run time the constructor creates neither; both are set during
            // RefreshAsync.
            uint lineCharge = 20;
            uint shippingNoteNumber = 5;
            if (IsInDesignMode)
            {
                LandingItem = new LandingFormItemDetailViewModel(new LandingFormItemDetail()
                {
                    ItemName = "Lube Oil",
                    IsDangerousGoods = false,
                    LandingQuantity = 10,
                    LandingReason = "Sample Analysis",
                    PackageNumber = 1,
                    Volume = lineCharge,
                    Weight = shippingNoteNumber,
                    ReturnBackToVessel = true,
                    SourceDescription = "Added new item"
                }, NavigationContext.DesignContext());
                ReceivingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext());
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// The order of steps matters. ExtractParameters must run first, because the reasons
        /// request reads _landingFormTypeId and LandingItem, and SubscribeCommandChanges needs
        /// LandingItem to exist. The previous token is released before a new one is made, so that a
        /// refresh still in flight can be cancelled. The lookup is built only after WhenAll,
        /// because it depends on _landedWithCompanyTypes.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SubscribeCommandChanges();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(
                GetReasonsForLanding(token),
                GetVesselHeaderDetail(),
                GetRequiredCompanyTypes(token)
            );
            InitialiseReceivingCompanyLookup();
        }

        /// <summary>
        /// Refreshes the Save command's enabled state before the base command refresh runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The item's Validate runs first and base.Validate always runs after it, so both sets of
        /// validation errors are produced even if one of them fails. A null item counts as valid
        /// here.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;
            
            if (_landingItem != null)
            {
                result &= _landingItem.Validate();
            }
            
            return base.Validate() && result;
        }

        #endregion

        #region Private Methods
        private void ExtractParameters(object parameter)
        {
            if (parameter is LandingFormNavigationParameter)
            {
                var navigationParameter = parameter as LandingFormNavigationParameter;

                if (navigationParameter != null)
                {
                    _vesselId = navigationParameter.VesselId;
                    _parentId = navigationParameter.ParentId;
                    LandingFormTitle = navigationParameter.LandingFormTitle;
                    _landingFormTypeId = navigationParameter.LandingTypeId;

                    // The backing field was assigned directly, so the change notification for
                    // LandingFormTypeId is raised by hand.
                    RaisePropertyChanged(() => LandingFormTypeId);
                    // The as-cast leaves the port details null when the parameter holds any other
                    // type. In that case "same as landing details" copies no port.
                    _landingPortDetails = navigationParameter.LandingPortDetails as PortPlanningHeaderDetailViewModel;
                    _landingAgentCmpId = navigationParameter.LandingAgentCmpId;
                    _landingAgentCmpName = navigationParameter.LandingAgentCmpName;

                    if (navigationParameter.LandingFormItem != null && navigationParameter.LandingFormItem is LandingFormItemDetail)
                    {
                        var detail = navigationParameter.LandingFormItem as LandingFormItemDetail;
                        // A new detail object is filled from the passed one, so the dialog edits a
                        // separate instance rather than the object the caller passed in. Only the
                        // finished copy is returned, through the message sent in Save.
                        var vm = new LandingFormItemDetailViewModel(new LandingFormItemDetail
                        {
                            ItemName = detail.ItemName,
                            LandingQuantity = detail.LandingQuantity,
                            IsDangerousGoods = detail.IsDangerousGoods,
                            LandingReason = detail.LandingReason,
                            IsDeleted = detail.IsDeleted,
                            LfdId = detail.LfdId,
                            LfiId = detail.LfiId,
                            MlaIdLandingReason = detail.MlaIdLandingReason,
                            MlaIdSource = detail.MlaIdSource,
                            OrderLineId = detail.OrderLineId,
                            PackageNumber = detail.PackageNumber,
                            PilId = detail.PilId,
                            ReturnBackToVessel = detail.ReturnBackToVessel,
                            SourceDescription = detail.SourceDescription,
                            SourceId = detail.SourceId,
                            StatusId = detail.StatusId,
                            StatusShortCode = detail.StatusShortCode,
                            StausDescription = detail.StausDescription,
                            VesId = detail.VesId,
                            Volume = detail.Volume,
                            Weight = detail.Weight,
                            SerialNumber = detail.SerialNumber,
                            VivId = detail.VivId,
                            SsnId = detail.SsnId,
                            Location = detail.Location,
                            LocationId = detail.LocationId,
                            ConditionId = detail.ConditionId,
                            Condition = detail.Condition,
                            AvailableStock = detail.AvailableStock,
                            ReceivingAgentCmpId = detail.ReceivingAgentCmpId,
                            ReceivingAgentCompanyName = detail.ReceivingAgentCompanyName,
                            ReceivingEtaDate = detail.ReceivingEtaDate,
                            ReceivingPosId = detail.ReceivingPosId,
                            ReceivingPortId = detail.ReceivingPortId,
                            ReceivingPortName = detail.ReceivingPortName,
                            ReceivingCountryName = detail.ReceivingCountryName,
                            ReceivingPortStatus = detail.ReceivingPortStatus,
                            ReceivingDateOfArrival = detail.ReceivingDateOfArrival
                        }, NavigationContext);
                        // For a calibration landing form, for example when _landingFormTypeId
                        // equals the LandingForCalibration key, the return-to-vessel option is
                        // disabled. For any other type it stays enabled.
                        vm.IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration);
                        // The item view model calls back into this dialog for both toggles,
                        // because the receiving company lookup belongs to the dialog and not to
                        // the item.
                        vm.OnSameAsLandingDetailChanged = UpdateReceivingPortAndCompany;
                        vm.OnReturnToVesselUnchecked = UpdateReceivingCompany;
                        LandingItem = vm;
                    }
                }
            }
        }
        /// <summary>
        /// Runs when return-to-vessel is unchecked. A null or false ReturnBackToVessel clears the
        /// selected receiving company; a true value leaves the selection as it is.
        /// </summary>
        private void UpdateReceivingCompany()
        {
            if (!LandingItem.ReturnBackToVessel.HasValue || !LandingItem.ReturnBackToVessel.GetValueOrDefault())
            {
                if (ReceivingCompanyLookup != null && ReceivingCompanyLookup.SelectedItem != null)
                {
                    ReceivingCompanyLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// When the flag is true, the receiving port and agent are copied from the form-level
        /// landing details. When it is false, every receiving field on the item is cleared along
        /// with the lookup selection.
        /// </summary>
        private void UpdateReceivingPortAndCompany(bool sameAsLandingDetails)
        {
            if (sameAsLandingDetails)
            {
                //copy the overall landing port details.
                if (_landingPortDetails != null)
                {
                    // The event collections are copied with ToList only when the source entity has
                    // a non-empty list; otherwise they are set to null. For example, an empty
                    // EventCodes list becomes null instead of an empty list.
                    LandingItem.ReceivingPortHeader = new PortPlanningHeaderDetailViewModel(new PortPlanningHeaderDetail()
                    {
                        ActivityId = _landingPortDetails.ActivityId,
                        ActivityName = _landingPortDetails.ActivityName,
                        CharterCompanyCode = _landingPortDetails.CharterCompanyCode,
                        CharterId = _landingPortDetails.CharterId,
                        CharterNumber = _landingPortDetails.CharterNumber,
                        CharterType = _landingPortDetails.CharterType,
                        CharterVessel = _landingPortDetails.CharterVessel,
                        CharterVoyage = _landingPortDetails.CharterVoyage,
                        CountryCode = _landingPortDetails.CountryCode,
                        StartDate = _landingPortDetails.StartDate,
                        EndDate = _landingPortDetails.EndDate,
                        EventCodes = _landingPortDetails.Entity != null && _landingPortDetails.Entity.EventCodes != null && _landingPortDetails.Entity.EventCodes.Any() ? _landingPortDetails.Entity.EventCodes.ToList() : null,
                        EventDates = _landingPortDetails.Entity != null && _landingPortDetails.Entity.EventDates != null && _landingPortDetails.Entity.EventDates.Any() ? _landingPortDetails.Entity.EventDates.ToList() : null,
                        Events = _landingPortDetails.Entity != null && _landingPortDetails.Entity.Events != null && _landingPortDetails.Entity.Events.Any() ? _landingPortDetails.Entity.Events.ToList() : null,
                        HasPortAgent = _landingPortDetails.HasPortAgent,
                        HasPortAlert = _landingPortDetails.HasPortAlert,
                        IsEditable = _landingPortDetails.IsEditable,
                        PortId = _landingPortDetails.PortId,
                        PortName = _landingPortDetails.PortName,
                        PosId = _landingPortDetails.PosId,
                        VesselId = _landingPortDetails.VesselId,
                        NumberOfAgents = _landingPortDetails.NumberOfAgents
                    }, NavigationContext);
                    LandingItem.ReceivingPosId = _landingPortDetails.PosId;
                    LandingItem.ReceivingEtaDate = _landingPortDetails.StartDate;
                    LandingItem.ReceivingPortId = _landingPortDetails.PortId;
                    LandingItem.ReceivingPortName = _landingPortDetails.PortName;
                    // ReceivingCountryName is filled from CountryCode, so the item shows the code
                    // here and not a country name.
                    LandingItem.ReceivingCountryName = _landingPortDetails.CountryCode;
                }

                //copy the Agent that was set on the landing item (GH#14445)
                if (!string.IsNullOrWhiteSpace(_landingAgentCmpId))
                {
                    // The agent is applied only when the lookup already exists, and then the
                    // item's id and name are set directly from the new selection. With no lookup,
                    // the item's agent fields keep their previous values.
                    BaseScrollItem<CompanySearchResponse> selectedCompany = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = _landingAgentCmpId,
                        CompanyName = _landingAgentCmpName
                    });
                    if (ReceivingCompanyLookup != null)
                    {
                        ReceivingCompanyLookup.SelectedItem = selectedCompany;
                        LandingItem.ReceivingAgentCmpId = selectedCompany.Entity.CompanyId;
                        LandingItem.ReceivingAgentCompanyName = selectedCompany.Entity.CompanyName;
                    }
                }
            }
            else
            {
                LandingItem.ReceivingPortHeader = null;
                LandingItem.ReceivingPosId = null;
                LandingItem.ReceivingEtaDate = null;
                LandingItem.ReceivingPortId = null;
                LandingItem.ReceivingPortName = null;
                LandingItem.ReceivingCountryName = null;
                LandingItem.ReceivingAgentCmpId = null;
                LandingItem.ReceivingAgentCompanyName = null;
                if (ReceivingCompanyLookup != null && ReceivingCompanyLookup.SelectedItem != null)
                {
                    ReceivingCompanyLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// The busy counter is increased here and decreased in finally, so it stays balanced on
        /// cancellation and on errors. Cancellation is swallowed and leaves LandingReasons
        /// unchanged; other exceptions still propagate after finally runs.
        /// </summary>
        private async Task GetReasonsForLanding(CancellationToken token)
        {
            AddIsBusy();
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest
            {
                LookupCode = MaintenanceAttributeLookupCode.LandingReason,
                MlaParam2 = _landingFormTypeId
            };
            // The search parameter narrows the reasons by the item's source. An incorrect-item
            // source takes precedence over a damaged-goods source, and with neither, no search
            // parameter is sent.
            if(LandingItem != null)
            {
                if(LandingItem.IsIncorrectItemSource)
                {
                    request.SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.IncorrectlySentSpares);
                }
                else if(LandingItem.IsDamagedGoodSource)
                {
                    request.SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.DamagedGoods);
                }
            }            

            try
            {
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, token);
            }
            catch(OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void SelectLandingReason()
        {
            if (_landingReasons != null && _landingItem != null && !string.IsNullOrWhiteSpace(_landingItem.MlaIdLandingReason))
            {
                if(_landingReasons.Any(r => r.AttributeId == _landingItem.MlaIdLandingReason))
                {
                    _landingItem.SetLandingReason(_landingReasons.FirstOrDefault(r => r.AttributeId == _landingItem.MlaIdLandingReason));
                }
            }
        }
        
        /// <summary>
        /// Every property change on the item re-evaluates the Save command. Cleanup removes this
        /// handler again.
        /// </summary>
        private void SubscribeCommandChanges()
        {
            if (_landingItem != null)
            { 
                _landingItem.PropertyChanged += OnPropertyChanged;
            }            
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
          // Save becomes enabled when either the dialog itself or the item has unsaved changes.
          return IsDirty || (_landingItem != null && _landingItem.IsDirty);
        }

        /// <summary>
        /// The item is sent only if validation passes. Listeners must register with the same token:
        /// with _parentId "P1" the token is "P1EditLandingItem", and with a null _parentId it is
        /// just "EditLandingItem".
        /// </summary>
        private void Save()
        {
            if(Validate())
            {
                CloseAfterSave();
                Messenger.Default.Send(LandingItem, _parentId + "EditLandingItem");
            }
        }

        /// <summary>
        /// The header view model is created once and reused on later refreshes; only its VesselId
        /// changes. This task takes no cancellation token, unlike the two lookups it runs
        /// alongside.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Looks up the landed-with company type attributes and keeps the comma-separated keys of
        /// the entry whose AttributeId is the CalibrationLabs key. For example, MlaParams "a,b"
        /// becomes the list ["a", "b"].
        /// </summary>
        private async Task GetRequiredCompanyTypes(CancellationToken cancelToken)
        {
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest
            {
                LookupCode = MaintenanceAttributeLookupCode.LandedWithCompanyType,
            };

            List<MaintenanceAttributeLookup> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);

            }
            catch (OperationCanceledException) { }

            // On cancellation, an empty response or no matching entry, _landedWithCompanyTypes
            // keeps its earlier value. On the first load that value is null, which makes the
            // lookup fall back to the default company type.
            if (response != null && response.Any())
            {
                var landedWithCompanyType = response.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(RequiredCompanyTypeEnum.CalibrationLabs));
                if (landedWithCompanyType != null && !string.IsNullOrWhiteSpace(landedWithCompanyType.MlaParams))
                {
                    _landedWithCompanyTypes = landedWithCompanyType.MlaParams.Split(',').ToList();
                }
            }
        }

        /// <summary>
        /// The lookup starts with the item's current receiving agent selected, but only when that
        /// agent id is not blank.
        /// </summary>
        private void InitialiseReceivingCompanyLookup()
        {
            CompanySearchResponse selectedCompany = null;
            if(_landingItem !=null && !string.IsNullOrWhiteSpace(_landingItem.ReceivingAgentCmpId))
            {
                selectedCompany = new CompanySearchResponse
                {
                    CompanyId = _landingItem.ReceivingAgentCmpId,
                    CompanyName = _landingItem.ReceivingAgentCompanyName
                };
            }
            
            var companyTypes = new List<CompanyTypeEnum>();
            if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
            {
                // Each key is converted to its enum item name through EnumsHelper, and that name
                // is then parsed into a CompanyTypeEnum value.
                companyTypes.AddRange(_landedWithCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));
            }
            else
            {
                companyTypes.Add(CompanyTypeEnum.ServiceCompaniesAndCalibrationLabs);
            }

            // The lookup is built only once. A later refresh keeps the existing lookup, together
            // with its company types and selection.
            if (_receivingCompanyLookup==null)
            {
                ReceivingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
                {
                    CompanyTypes = companyTypes,
                    ShowCurrency = false,
                    SelectedItem = selectedCompany
                }, OnSelectedReceivingCompanyChanged);
            } 
        }

        /// <summary>
        /// The agent fields are cleared first, so a null selection, or one with a null Entity,
        /// leaves the item with no receiving agent. A valid selection then writes its company id
        /// and name.
        /// </summary>
        private void OnSelectedReceivingCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_landingItem != null)
            {
                _landingItem.ReceivingAgentCmpId = null;
                _landingItem.ReceivingAgentCompanyName = null;

                if (selectedCompany != null && selectedCompany.Entity != null)
                {
                    _landingItem.ReceivingAgentCmpId = selectedCompany.Entity.CompanyId;
                    _landingItem.ReceivingAgentCompanyName = selectedCompany.Entity.CompanyName;
                }
            }
        }

        #endregion
        /// <summary>
        /// The handler is detached before the item is cleaned up and released, so a late property
        /// change cannot reach this dialog. The owned child view models and lists are released
        /// before base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_landingItem != null)
            {
                _landingItem.PropertyChanged -= OnPropertyChanged;
                _landingItem.Cleanup();
                _landingItem = null;
            }
            if(_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_receivingCompanyLookup != null)
            {
                _receivingCompanyLookup.Cleanup();
                _receivingCompanyLookup = null;
            }

            base.Cleanup();
        }
    }
}
