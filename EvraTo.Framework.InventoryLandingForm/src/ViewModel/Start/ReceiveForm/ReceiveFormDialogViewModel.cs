/*
 * Runs a dialog that records the receipt of items against a vessel's landing form, either loading
 * an existing form or starting a new pending one. RefreshAsync first reads the navigation
 * parameter. It then loads the vessel header, the form details and the adjustment reasons in
 * parallel, builds the crew lookup and item collection, and adds the expected items. For a form
 * with no id, it derives port and agent defaults from the items before building the company
 * lookup. The form detail view model is the shared state: lookup callbacks write crew, company and
 * port fields into it, and its property changes re-evaluate the save command. Saving validates,
 * copies the item entities and the received date into the form entity and saves through the detail
 * view model; when its SaveExecuted event reports success, attachments are uploaded, the dialog
 * closes and the parent is told to refresh.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.LandingForm;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    public class ReceiveFormDialogViewModel : BaseNavigationViewModel
    {
        #region private variables

        /// <summary>
        /// Vessel key from the navigation parameter, used by the header, form, crew lookup and port
        /// header requests.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Combined with "RefreshLandingForm" to form the message token the parent is sent after a
        /// save.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Landing form key; when blank, no form is fetched and a new pending form is built
        /// instead.
        /// </summary>
        private string _lfdId;
        /// <summary>
        /// Expected items supplied by the caller; they are added to the collection on refresh, and
        /// a null value also stops attachment upload after save.
        /// </summary>
        private List<ExpectedReceiveItemResponseViewModel> _itemsToBeReceived;
        /// <summary>
        /// Company type keys split from a comma-separated attribute parameter; while null or empty,
        /// the company lookup falls back to the Agent type.
        /// </summary>
        List<string> _landedWithCompanyTypes;
        #endregion

        #region public variables

        private string _landingFormTitle;

        public string LandingFormTitle
        {
            get { return _landingFormTitle; }
            set { Set(() => LandingFormTitle, ref _landingFormTitle, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private ReceiveLandingItemDetailViewModel _receiveFormDetails;

        public ReceiveLandingItemDetailViewModel ReceiveFormDetails
        {
            get { return _receiveFormDetails; }
            set { Set(() => ReceiveFormDetails, ref _receiveFormDetails, value); }
        }

        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        private ReceiveFormItemEditableCollection _receivedItems;

        public ReceiveFormItemEditableCollection ReceivedItems
        {
            get { return _receivedItems; }
            set { Set(() => ReceivedItems, ref _receivedItems, value); }
        }

        private List<MaintenanceAttributeLookup> _adjustmentReasons;

        public List<MaintenanceAttributeLookup> AdjustmentReasons
        {
            get { return _adjustmentReasons; }
            set { Set(() => AdjustmentReasons, ref _adjustmentReasons, value); }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Created lazily on first binding, which is why RaiseCommandChanges checks it for null
        /// before raising.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region constructor

        /// <summary>
        /// The message token is ID + "CopyAgentDetail", so only senders that know this dialog's ID
        /// reach OnSelectedAgentChanged; Cleanup unregisters with the same token. In design mode an
        /// empty collection gives the designer something to bind to.
        /// </summary>
        public ReceiveFormDialogViewModel()
            : base("Receive Item", "Receive Item dialog view", null)
        {
            Messenger.Default.Register<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);

            if (IsInDesignMode)
            {
                ReceivedItems = new ReceiveFormItemEditableCollection();
            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// ExtractParameters must run first because all three loads read the ids it sets. A new
        /// token is created for this refresh and passed to the form and reason requests; the port
        /// header request later picks up the same token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetVesselHeaderDetail(),
                GetReceiveDetails(token),
                GetReasonsForAdjustment(token)
                );

            // These steps read ReceiveFormDetails, so they must wait until GetReceiveDetails has
            // assigned it.
            InitialiseCrewLookup();
            InitialiseReceivedItems();
            RefreshReceivedItems();

            // Only a form without an id gets port and agent defaults from its items; an existing
            // form keeps its saved values. The company lookup is built afterwards so that it opens
            // with any defaulted agent selected.
            if (ReceiveFormDetails != null && string.IsNullOrWhiteSpace(ReceiveFormDetails.LfdId))
            {
                await SetDefaultReceivePortAndCompanyDetails();
            }

            InitialiseCompanyLookup();
            OnReceivedDateChanged();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }

            //following line needs to be at end other wise _saveCommand will be null
            base.RaiseCommandChanges();
        }

        #endregion

        #region Validate

        /// <summary>
        /// Each result is combined as check() &amp;&amp; isValid, with the call on the left, so
        /// every check still runs after one has failed and all errors are raised together. A single
        /// item counts as valid input, and base validation is always evaluated.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (_receiveFormDetails != null)
            {
                isValid = _receiveFormDetails.Validate() && isValid;
            }

            // PosId is filled by GetReceivingPortHeaderDetails when all items share one receiving
            // port; otherwise it must already be set on the form.
            if (string.IsNullOrWhiteSpace(_receiveFormDetails.PosId))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Port should be mapped to the form for receiving items.");
            }

            // At least one item not marked deleted is required; a null collection, or one where
            // every item is deleted, raises the alert and fails.
            if (_receivedItems != null && _receivedItems.Any(item => item.IsDeleted == false))
            {
                _receivedItems.ToList().ForEach(item =>
                {
                    isValid = item.Validate() && isValid;
                });
            }
            else
            {
                ShowAtleastOneItemNeededMessage();
                isValid = false;
            }

            return base.Validate() && isValid;
        }
        #endregion

        #region================= Initialise Data ====================
        /// <summary>
        /// Any other parameter type leaves the fields from the previous call in place. The "as"
        /// cast yields null when ReceiveItems is not exactly this list type, and then no expected
        /// items are added.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is LandingFormNavigationParameter)
            {
                var navParam = parameter as LandingFormNavigationParameter;

                if (navParam != null)
                {
                    _vesselId = navParam.VesselId;
                    _parentId = navParam.ParentId;
                    _lfdId = navParam.LfdId;
                    LandingFormTitle = navParam.LandingFormTitle;
                    _itemsToBeReceived = navParam.ReceiveItems as List<ExpectedReceiveItemResponseViewModel>;
                }
            }
        }

        /// <summary>
        /// The header view model is created once and reused on later refreshes; only its vessel id
        /// is updated before it reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = this._vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// The service is called only when both vessel and form ids are present. A cancelled
        /// request is swallowed, which leaves landingFormDetail null, so the new-form branch below
        /// runs.
        /// </summary>
        private async Task GetReceiveDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();

            LandingFormDetail landingFormDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(this._lfdId))
                {
                    landingFormDetail = await VMService.DataService.VesselPMSService.GetReceiveFormDetail(this._vesselId, this._lfdId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (landingFormDetail != null)
            {
                ReceiveFormDetails = new ReceiveLandingItemDetailViewModel(landingFormDetail, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges,
                    ReceivedDateChanged = OnReceivedDateChanged,
                    IsReceiveForm = true
                };
            }
            else
            {
                // A new form starts with today's date without time, Pending status and the PM
                // items landing type.
                ReceiveFormDetails = new ReceiveLandingItemDetailViewModel(NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges,
                    ReceivedDateChanged = OnReceivedDateChanged,
                    IsReceiveForm = true
                };

                ReceiveFormDetails.ReceivedDate = DateTime.Now.Date;
                ReceiveFormDetails.VesId = this._vesselId;
                _receiveFormDetails.StatusId = EnumsHelper.GetKeyValue(LandingFormStatus.Pending);
                _receiveFormDetails.MlaIdType = EnumsHelper.GetKeyValue(LandingType.PMItems);
                _receiveFormDetails.SetStartMarkDirty();
            }

            // These steps apply in both branches. Every property change on the form re-evaluates
            // the Save button, and Cleanup detaches the SaveExecuted handler.
            ReceiveFormDetails.ParentId = this.ID;
            _receiveFormDetails.PropertyChanged += (sender, eventArgs) =>
            {
                RaiseCommandChanges();
            };

            _receiveFormDetails.SaveExecuted += SaveExecuted;
        }
        /// <summary>
        /// Requests only the reason-of-adjustment lookup code. On cancellation AdjustmentReasons
        /// keeps its previous value.
        /// </summary>
        private async Task GetReasonsForAdjustment(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();

            List<EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode> lookupCodes = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode>
            {
                EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.ReasonOfAdjustmentCode
            };
            try
            {
                AdjustmentReasons = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Looks up the company-type mapping attribute for the Agent key and keeps the first
        /// response entry whose AttributeId matches it. For example, MlaParams holding two
        /// comma-separated keys becomes a two-entry list, which InitialiseCompanyLookup converts
        /// into CompanyTypeEnum values.
        /// </summary>
        private async Task GetRequiredCompanyTypes(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();

            var request = new MaintenanceAttributeRequest
            {
                LookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.CompanyTypeMappingAgaintAdjustmentReason,
                MlaId = EnumsHelper.GetKeyValue(RequiredCompanyTypeEnum.Agent),
            };

            List<MaintenanceAttributeLookup> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                var landedWithCompanyType = response.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(RequiredCompanyTypeEnum.Agent));

                if (landedWithCompanyType != null && !String.IsNullOrWhiteSpace(landedWithCompanyType.MlaParams))
                {
                    _landedWithCompanyTypes = landedWithCompanyType.MlaParams.Split(new char[] { ',' }).ToList();
                }
            }
        }

        /// <summary>
        /// Only a successful save (e.Data true) starts the attachment upload, which is not awaited.
        /// A sender of any other type passes null, and SaveAttachments then only closes and
        /// notifies.
        /// </summary>
        private void SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            LandingFormDetailViewModel savedFormDetails = null;

            if (sender != null && sender is LandingFormDetailViewModel)
            {
                savedFormDetails = sender as LandingFormDetailViewModel;
            }

            if (e != null)
            {
                if (e.Data)
                {
                    _ = SaveAttachments(savedFormDetails);
                }
            }
        }

        /// <summary>
        /// When the form holds either a permanent or a temporary crew id, a selected item is
        /// rebuilt from the stored crew fields so the lookup opens showing that crew member. A new
        /// required lookup is created on every refresh.
        /// </summary>
        private void InitialiseCrewLookup()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;

            if (_receiveFormDetails != null && (!string.IsNullOrWhiteSpace(_receiveFormDetails.CrewId) || !string.IsNullOrWhiteSpace(_receiveFormDetails.CrewIdTp)))
            {
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                {
                    CrewId = _receiveFormDetails.CrewId,
                    CrewTempId = _receiveFormDetails.CrewIdTp,
                    FirstName = _receiveFormDetails.CrewForeName,
                    LastName = _receiveFormDetails.CrewSurname,
                    MiddleName = _receiveFormDetails.CrewMiddleName,
                    RankId = _receiveFormDetails.CrewRankId,
                    RankShortCode = _receiveFormDetails.CrewRankDescription,
                    VesselId = _receiveFormDetails.VesId
                }, NavigationContext));
            }

            if (selectedCrew != null)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrew, OnSelectedCrewChanged, isRequired: true);
            }
            else
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, OnSelectedCrewChanged, isRequired: true);
            }

            CrewLookup.VesselId = this._vesselId;
        }

        /// <summary>
        /// The crew fields are cleared first, so a null selection leaves the form without crew. The
        /// name fields are not touched here; only the id, temporary id and rank fields change.
        /// </summary>
        private void OnSelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (_receiveFormDetails != null)
            {
                // Clear current crew details
                _receiveFormDetails.CrewId = null;
                _receiveFormDetails.CrewIdTp = null;
                _receiveFormDetails.CrewRankDescription = null;
                _receiveFormDetails.CrewRankId = null;

                if (selectedCrew != null && selectedCrew.Entity != null)
                {
                    _receiveFormDetails.CrewId = selectedCrew.Entity.CrewId;
                    _receiveFormDetails.CrewIdTp = selectedCrew.Entity.CrewTempId;
                    _receiveFormDetails.CrewRankDescription = selectedCrew.Entity.RankShortCode;
                    _receiveFormDetails.CrewRankId = selectedCrew.Entity.RankId;
                }
            }
        }

        /// <summary>
        /// The current agent on the form is used as the preselected company. The lookup is created
        /// only once, so later refreshes keep the existing lookup and its company types.
        /// </summary>
        private void InitialiseCompanyLookup()
        {
            CompanySearchResponse selectedCompany = null;

            if (_receiveFormDetails != null && !string.IsNullOrWhiteSpace(_receiveFormDetails.LandedWithAgentCmpId))
            {
                selectedCompany = new CompanySearchResponse()
                {
                    CompanyId = _receiveFormDetails.LandedWithAgentCmpId,
                    CompanyName = _receiveFormDetails.LandedWithAgentCompanyName
                };
            }

            List<CompanyTypeEnum> companyTypes = new List<CompanyTypeEnum>();

            if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
            {
                // Each key is mapped to its CompanyTypeEnum item name and then parsed into the
                // enum value.
                companyTypes.AddRange((from x in _landedWithCompanyTypes select (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))).ToList());
            }
            else
            {
                // If we unable to find the value the by-default to agent company
                companyTypes.Add(CompanyTypeEnum.Agent);
            }

            if (_companyLookup == null)
            {
                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                    new CompanyLookupParameters() { CompanyTypes = companyTypes, ShowCurrency = false, SelectedItem = selectedCompany },
                    OnSelectedCompanyChanged);
            }

        }

        /// <summary>
        /// Works the same way as the crew handler: it clears the agent id and name, then copies
        /// them from the selection when one is present.
        /// </summary>
        private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_receiveFormDetails != null)
            {
                // Clear current company details
                _receiveFormDetails.LandedWithAgentCmpId = null;
                _receiveFormDetails.LandedWithAgentCompanyName = null;

                if (selectedCompany != null && selectedCompany.Entity != null)
                {
                    _receiveFormDetails.LandedWithAgentCmpId = selectedCompany.Entity.CompanyId;
                    _receiveFormDetails.LandedWithAgentCompanyName = selectedCompany.Entity.CompanyName;
                }
            }
        }

        private void OnReceivedDateChanged()
        {
            if (_receivedItems != null && _receiveFormDetails != null)
            {
            }
        }

        /// <summary>
        /// Created once per dialog with the vessel and form ids; edits in the collection
        /// re-evaluate the Save button.
        /// </summary>
        private void InitialiseReceivedItems()
        {
            if (_receivedItems == null)
            {
                ReceivedItems = new ReceiveFormItemEditableCollection(NavigationContext, this._vesselId, this._lfdId)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// Runs on every refresh whenever the caller supplied a non-empty list of expected items.
        /// </summary>
        private void RefreshReceivedItems()
        {
            if (_receivedItems != null && _itemsToBeReceived != null && _itemsToBeReceived.Any())
            {
                _receivedItems.AddExpectedBackItems(_itemsToBeReceived);
            }
        }
        #endregion

        #region============= Commands ================

        /// <summary>
        /// Enabled when the dialog, the form or the navigation context is dirty; with all three
        /// clean, Save stays disabled.
        /// </summary>
        private bool CanSave()
        {
            return (IsDirty || (_receiveFormDetails != null && _receiveFormDetails.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty));
        }

        /// <summary>
        /// SetSave must run before SaveAsync so that the entity being saved already carries the
        /// items; the result of the save arrives through SaveExecuted.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetSave();
                _ = SaveAsync();
            }
        }

        /// <summary>
        /// Replaces the entity's item list with the entity of every item in the collection and
        /// stamps each one with the form's received date, so all items share one receipt date. With
        /// an empty collection the entity's existing list is left as it is.
        /// </summary>
        public void SetSave()
        {
            if (ReceiveFormDetails != null && ReceivedItems != null)
            {
                if (ReceiveFormDetails.Entity != null && ReceivedItems.Any())
                {
                    ReceiveFormDetails.Entity.LandingItems =
                        ReceivedItems.Select(l => l.Entity)
                        .ToList();

                    ReceiveFormDetails.Entity.LandingItems.ForEach(x => x.ReceivedOn = ReceiveFormDetails.ReceivedDate);
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            if (_receiveFormDetails != null)
            {
                await _receiveFormDetails.Save();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The form id is captured before the upload so the parent message carries the saved form's
        /// id, or null when no form was passed in. Upload happens only when the saved entity has
        /// items and expected items were supplied, and the finally block keeps the busy count
        /// balanced. Closing and messaging run whether or not an upload took place.
        /// </summary>
        private async Task SaveAttachments(LandingFormDetailViewModel savedObject)
        {
            string lfdId = savedObject?.LfdId;

            if (savedObject != null && savedObject.Entity != null && savedObject.Entity.LandingItems != null && savedObject.Entity.LandingItems.Any() && _itemsToBeReceived != null)
            {
                AddIsBusy();
                try
                {
                    await _receivedItems.UploadAttachments(savedObject.Entity.LandingItems);
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            //Close then Send Message to Parent VM that Save has been done and data may need refreshing.
            CloseAfterSave();
            // The parent listens on its own id plus "RefreshLandingForm" and receives the form id
            // as the payload.
            Messenger.Default.Send(lfdId, (_parentId + "RefreshLandingForm"));
        }

        private void ShowAtleastOneItemNeededMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one item is needed to save receive item form.");
        }

        #endregion

        #region copy agent details
        /// <summary>
        /// Turns an agent chosen elsewhere into a company selection carrying only the agent's
        /// company id and name. The message is ignored until the company lookup exists.
        /// </summary>
        private void OnSelectedAgentChanged(AgentDetailResponseViewModel selectedAgent)
        {
            if (CompanyLookup != null && selectedAgent != null)
            {
                CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>()
                {
                    Entity = new CompanySearchResponse()
                    {
                        CompanyId = selectedAgent.CompanyId,
                        CompanyName = selectedAgent.Name
                    }
                };
            }
        }
        #endregion

        #region Receive Form Port Details

        /// <summary>
        /// Port defaults apply only when every item has the same non-blank receiving port as the
        /// first item. For example, ports P1,P1 fetch the P1 header, while P1,P2 or one blank port
        /// change nothing. Agent defaults follow the same rule on their own, and an empty
        /// collection changes nothing.
        /// </summary>
        private async Task SetDefaultReceivePortAndCompanyDetails()
        {
            if (ReceivedItems != null)
            {
                if (ReceivedItems.Any())
                {
                    if (ReceivedItems.All(x => !string.IsNullOrWhiteSpace(x.ReceivingPosId) && x.ReceivingPosId == ReceivedItems.FirstOrDefault().ReceivingPosId))
                    {
                        var receivingPosId = ReceivedItems.FirstOrDefault().ReceivingPosId;
                        await GetReceivingPortHeaderDetails(receivingPosId);
                    }

                    if (ReceivedItems.All(x => !string.IsNullOrWhiteSpace(x.ReceivingAgentCmpId) && x.ReceivingAgentCmpId == ReceivedItems.FirstOrDefault().ReceivingAgentCmpId))
                    {
                        ReceiveFormDetails.LandedWithAgentCmpId = ReceivedItems.FirstOrDefault().ReceivingAgentCmpId;
                        ReceiveFormDetails.LandedWithAgentCompanyName = ReceivedItems.FirstOrDefault().ReceivingAgentCompanyName;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the token created by the current refresh. If the request is skipped or cancelled,
        /// the form's port fields stay unchanged.
        /// </summary>
        public async Task GetReceivingPortHeaderDetails(string receivingPosId)
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail portPlanningHeaderDetail = null;
            var token = GetCurrentCancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(receivingPosId))
                {
                    portPlanningHeaderDetail = await this.VMService.DataService.PortPlanningService.GetPortHeaderDetails(receivingPosId, _vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (portPlanningHeaderDetail != null)
            {
                if (ReceiveFormDetails != null)
                {
                    ReceiveFormDetails.PortHeader = new PortPlanningHeaderDetailViewModel(portPlanningHeaderDetail, NavigationContext);
                    // The first item is used as the source of the port fields. The caller has
                    // already checked that all items share this port id.
                    var selectedPort = ReceivedItems.FirstOrDefault();
                    ReceiveFormDetails.PosId = selectedPort.ReceivingPosId;
                    ReceiveFormDetails.LandingPortId = selectedPort.ReceivingPortId;
                    ReceiveFormDetails.LandingPortName = selectedPort.ReceivingPortName;
                    ReceiveFormDetails.CountryName = selectedPort.ReceivingCountryName;
                }
            }
        }

        #endregion

        /// <summary>
        /// Unregisters with the same token used in the constructor. The SaveExecuted handler is
        /// detached before the form is cleaned up. Clearing the expected items empties the list
        /// that came in on the navigation parameter, because the cast kept the same instance. The
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_receiveFormDetails != null)
            {
                _receiveFormDetails.SaveExecuted -= SaveExecuted;

                _receiveFormDetails.Cleanup();
                _receiveFormDetails = null;
            }

            if (_receivedItems != null)
            {
                _receivedItems.Cleanup();
                _receivedItems = null;
            }

            if (_itemsToBeReceived != null)
            {
                _itemsToBeReceived.Clear();
                _itemsToBeReceived = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
