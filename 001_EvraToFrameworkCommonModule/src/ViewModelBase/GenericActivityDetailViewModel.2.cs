using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editing model for one generic risk-assessment activity. The vessel-type flags decide which
    /// system areas are offered, and the office-template flag fills in a fixed default area.
    /// </summary>
    public class GenericActivityDetailViewModel : BaseEntityWrapper<GenericActivityDetail>
    {
        #region Properties

        /// <summary>
        /// Every property follows one pattern. When Entity is null the setter does nothing. Only a
        /// changed value marks the model dirty, but change notification is raised on every set.
        /// </summary>
        public string RagId
        {
            get => Entity?.RagId;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public int RagRef
        {
            get => Entity?.RagRef ?? 0;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagRef, value))
                    {
                        Entity.RagRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagRef);
                }
            }
        }

        public string RagActivity
        {
            get => Entity?.RagActivity;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagActivity, value))
                    {
                        Entity.RagActivity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActivity);
                }
            }
        }

        public int RagInterval
        {
            get => Entity?.RagInterval ?? 0;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagInterval, value))
                    {
                        Entity.RagInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagInterval);
                }
            }
        }

        public bool RagIsCargoVessel
        {
            get => Entity?.RagIsCargoVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    // The hook runs before the compare, so SystemAreaId and RalIdType are cleared
                    // even when the flag is set to the value it already holds.
                    OnRagIsCargoVesselChanging(ref value);

                    if (!Object.Equals(Entity.RagIsCargoVessel, value))
                    {
                        Entity.RagIsCargoVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsCargoVessel);
                }
            }
        }

        public bool RagIsLeisureVessel
        {
            get => Entity?.RagIsLeisureVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    OnRagIsLeisureVesselChanging(ref value);

                    if (!Object.Equals(Entity.RagIsLeisureVessel, value))
                    {
                        Entity.RagIsLeisureVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsLeisureVessel);
                }
            }
        }

        public bool RagIsAllVessel
        {
            get => Entity?.RagIsAllVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    OnRagIsAllVesselChanging(ref value);

                    if (!Object.Equals(Entity.RagIsAllVessel, value))
                    {
                        Entity.RagIsAllVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsAllVessel);
                }
            }
        }

        public bool RagIsOffshore
        {
            get => Entity?.RagIsOffshore ?? false;
            set
            {
                if (Entity is not null)
                {
                    OnRagIsOffshoreChanging(ref value);

                    if (!Object.Equals(Entity.RagIsOffshore, value))
                    {
                        Entity.RagIsOffshore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOffshore);
                }
            }
        }

        public bool RagIsOfficeTemplate
        {
            get => Entity?.RagIsOfficeTemplate ?? false;
            set
            {
                if (Entity is not null)
                {
                    OnRagIsOfficeTemplateChanging(ref value);

                    if (!Object.Equals(Entity.RagIsOfficeTemplate, value))
                    {
                        Entity.RagIsOfficeTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOfficeTemplate);
                }
            }
        }

        public bool RagActive
        {
            get => Entity?.RagActive ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagActive, value))
                    {
                        Entity.RagActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActive);
                }
            }
        }

        public string RagUpdatedSite
        {
            get => Entity?.RagUpdatedSite;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagUpdatedSite, value))
                    {
                        Entity.RagUpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedSite);
                }
            }
        }

        public string RagUpdatedBy
        {
            get => Entity?.RagUpdatedBy;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagUpdatedBy, value))
                    {
                        Entity.RagUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedBy);
                }
            }
        }

        public DateTime RagUpdatedOn
        {
            get => Entity?.RagUpdatedOn ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagUpdatedOn, value))
                    {
                        Entity.RagUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedOn);
                }
            }
        }

        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public bool RagApplicableForPMSReschedule
        {
            get => Entity?.RagApplicableForPMSReschedule ?? false;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagApplicableForPMSReschedule, value))
                    {
                        Entity.RagApplicableForPMSReschedule = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagApplicableForPMSReschedule);
                }
            }
        }

        public string RalIdType
        {
            get => Entity?.RalIdType;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RalIdType, value))
                    {
                        Entity.RalIdType = value;
                        AddConditionalIsDirty();

                        // This runs only on a real change, so re-setting the same type leaves
                        // RagApplicableForPMSReschedule as it is.
                        OnRalIdTypeChanged();
                    }
                    RaisePropertyChanged(() => RalIdType);
                }
            }
        }

        #endregion

        #region Constructors

        public GenericActivityDetailViewModel(GenericActivityDetail entity, Framework.Common.Services.INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Every system area from the last completed load. It stays null until that load returns,
        /// and the vessel-type hooks refilter this list.
        /// </summary>
        private List<RiskAssessmentSystemAreaDetail> _result = null;
        /// <summary>
        /// Wraps an existing entity (isVirgin false). The model owns the entity and starts the
        /// lookup loads.
        /// </summary>
        public GenericActivityDetailViewModel(GenericActivityDetail entity, Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isVirgin: false, isStartMarkingDirty, asEntityOwner: true)
        {
            OnInitialised();
        }

        public GenericActivityDetailViewModel(Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a new blank entity (isVirgin true).
        /// </summary>
        public GenericActivityDetailViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new GenericActivityDetail(), context, isVirgin: true, isStartMarkingDirty, asEntityOwner: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Entity stays null here and OnInitialised never runs, so nothing is loaded or validated.
        /// </summary>
        public GenericActivityDetailViewModel()
        {
            ///This constructor is just for the sake of design-time              
        }

        private void OnInitialised()
        {
            // Any earlier token is released before a fresh one is made, so both loads below share
            // one token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

                // The two loads run side by side and are not awaited. The constructor returns
                // before the lists arrive, which is why every hook checks SystemAreaList and
                // _result for null.
                Task allTask = Task.WhenAll(GetSystemAreas(token), GetTypeListAsync(token));
            CreateValidations();
            if (Entity is not null)
            {
                // The serial number pads one-digit refs with a zero: RagRef 7 gives "G\07", 12
                // gives "G\12", and a new entity's 0 gives "G\00".
                GenericSerialNo = (RagRef < 10 ? "G\\0" : "G\\") + RagRef.ToString();
            }
        }

        #endregion

        #region OnPropertyChanged Methods

        /// <summary>
        /// Changing any vessel flag drops the chosen area and type, because they may not exist in
        /// the new list. The list is refilled only when the flag turns on and data has loaded.
        /// </summary>
        private void OnRagIsCargoVesselChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value)
            {
                // Without loaded data the current list is left untouched rather than emptied.
                if (SystemAreaList is not null && _result is not null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("C")).ToList());
                }
            }
        }

        private void OnRagIsLeisureVesselChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value)
            {
                if (SystemAreaList is not null && _result is not null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("P")).ToList());
                }
            }
        }

        private void OnRagIsAllVesselChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value)
            {
                if (SystemAreaList is not null && _result is not null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result);
                }
            }
        }

        /// <summary>
        /// Offshore offers the same "C" areas as cargo.
        /// </summary>
        private void OnRagIsOffshoreChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value)
            {
                if (SystemAreaList is not null && _result is not null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("C")).ToList());
                }
            }
        }

        /// <summary>
        /// The office template clears all vessel flags and offers every area with a fixed default.
        /// Turning it off falls back to all-vessel.
        /// </summary>
        private void OnRagIsOfficeTemplateChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value)
            {
                // Fields are written directly so the other flags' hooks don't run. Those hooks
                // would clear SystemAreaId again.
                Entity.RagIsAllVessel = false;
                RaisePropertyChanged(() => RagIsAllVessel);

                Entity.RagIsCargoVessel = false;
                RaisePropertyChanged(() => RagIsCargoVessel);

                Entity.RagIsLeisureVessel = false;
                RaisePropertyChanged(() => RagIsLeisureVessel);

                Entity.RagIsOffshore = false;
                RaisePropertyChanged(() => RagIsOffshore);

                // The list is emptied even when no data has loaded, so the picker shows nothing
                // until areas arrive.
                if (SystemAreaList is not null)
                {
                    SystemAreaList.Reset();
                }

                if (SystemAreaList is not null && _result is not null && _result.Any())
                {
                    SystemAreaList.AddRange(_result);
                }
                // This is set last because the hook's first step cleared SystemAreaId.
                SystemAreaId = "OMV003";
            }
            else
            {
                // This goes through the setter, so the all-vessel hook reloads every area and
                // clears SystemAreaId and RalIdType once more.
                RagIsAllVessel = true;

                Entity.RagIsCargoVessel = false;
                RaisePropertyChanged(() => RagIsCargoVessel);

                Entity.RagIsLeisureVessel = false;
                RaisePropertyChanged(() => RagIsLeisureVessel);

                Entity.RagIsOffshore = false;
                RaisePropertyChanged(() => RagIsOffshore);
            }
        }

        private void OnRalIdTypeChanged()
        {
            // Any non-blank type turns PMS reschedule on. Clearing the type, as every vessel hook
            // does, turns it off.
            RagApplicableForPMSReschedule = !string.IsNullOrWhiteSpace(RalIdType);
        }
        #endregion

        #region Additional Properties

        private List<Lookup> _typeList;
        public List<Lookup> TypeList 
        {
            get => _typeList;
            set => Set(() => TypeList, ref _typeList, value);
        }

        private SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> _systemAreaList;
        public SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> SystemAreaList
        {
            get => _systemAreaList;
            set => Set(() => SystemAreaList, ref _systemAreaList, value);
        }

        private SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> _riskAssessmentTypes;
        public SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> RiskAssessmentTypes
        {
            get => _riskAssessmentTypes;
            set => Set(() => RiskAssessmentTypes, ref _riskAssessmentTypes, value);
        }

        private RiskAssessmentSystemAreaDetail _selectedSystemArea;
        public RiskAssessmentSystemAreaDetail SelectedSystemArea
        {
            get => _selectedSystemArea;
            set => Set(() => SelectedSystemArea, ref _selectedSystemArea, value);
        }

        private string _genericSerialNo;
        public string GenericSerialNo
        {
            get => _genericSerialNo;
            set => Set(() => GenericSerialNo, ref _genericSerialNo, value);
        }

        /// <summary>
        /// Loads all system areas and builds the first visible list. On cancel, _result keeps its
        /// earlier value.
        /// </summary>
        private async Task GetSystemAreas(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _result = await VMService.DataService.VesselServiceCoreAPI.GetTypeWiseSystemAreaDetail(token);
            }
            catch (OperationCanceledException) { /*Nothing to do, operation was canceled by user*/ }
            finally
            {
                // Kept in finally so every AddIsBusy is matched, even on cancel or error.
                RemoveIsBusy();
            }

            // Only the leisure flag selects "P". All-vessel, offshore, office template and cargo
            // all start on the "C" areas.
            if (_result is not null && _result.Any())
            {
                if (RagIsLeisureVessel)
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail>(_result.Where(x => x.VesselType.Equals("P")));
                }
                else
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail>(_result.Where(x => x.VesselType.Equals("C")));
                }
            }
        }

        private async Task GetTypeListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Only the RA lookup codes group is requested. On cancel, TypeList keeps its
                // previous value.
                TypeList = await VMService.DataService.VesselServiceCoreAPI.GetRALookupList(new List<RAAttributeLookupCodes>{
                    RAAttributeLookupCodes.RagRaLookupCodes}, token);
            }
            catch (OperationCanceledException) { /*Nothing to do, operation was canceled by user*/ }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The base save supplies the entity and token. The service response is returned unchanged.
        /// </summary>
        protected override Task<UpdateResponse<GenericActivityDetail>> ExecuteSave(GenericActivityDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveGenericActivity(entity, true, token);
        }
        #endregion

        #region Validations
        private void CreateValidations()
        {
            // Whitespace-only text counts as blank. An empty message means the field is valid.
            AddPropertyValidation(() => RagActivity, () => String.IsNullOrWhiteSpace(RagActivity) ? "Work/Activity cannot be blank." : string.Empty);
            AddPropertyValidation(() => SystemAreaId, () => String.IsNullOrWhiteSpace(SystemAreaId) ? "System/Area cannot be blank." : string.Empty);
        }
        #endregion
    }
}
