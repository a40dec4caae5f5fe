using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model for a vessel's crew settings. It holds nested models for characteristics and
    /// extra info and an accommodation list, and folds them back into the entity just before
    /// saving.
    /// </summary>
    public class VesselCrewTabDetailViewModel : BaseEntityWrapper<VesselCrewTabDetail>
    {

        #region Properties

        #region Safety

        /// <summary>
        /// Every property below follows one pattern. The getter returns null while there is no
        /// entity. The setter does nothing without an entity, marks dirty only on a real change,
        /// and raises the change notice even when the value is equal.
        /// </summary>
        public VesselSpecificAttribute CrewChangePerformedBy
        {
            get { return Entity == null ? null : Entity.CrewChangePerformedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangePerformedBy, value))
                    {
                        Entity.CrewChangePerformedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewChangePerformedBy);
                }
            }
        }

        public VesselSpecificAttribute AccesstoPerformanceManagement
        {
            get { return Entity == null ? null : Entity.AccesstoPerformanceManagement; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoPerformanceManagement, value))
                    {
                        Entity.AccesstoPerformanceManagement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccesstoPerformanceManagement);
                }
            }
        }

        public VesselSpecificAttribute AccesstoPendingAvailabilityRequest
        {
            get { return Entity == null ? null : Entity.AccesstoPendingAvailabilityRequest; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoPendingAvailabilityRequest, value))
                    {
                        Entity.AccesstoPendingAvailabilityRequest = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccesstoPendingAvailabilityRequest);
                }
            }
        }

        public VesselSpecificAttribute AccesstoNANManager
        {
            get { return Entity == null ? null : Entity.AccesstoNANManager; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoNANManager, value))
                    {
                        Entity.AccesstoNANManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccesstoNANManager);
                }
            }
        }

        public VesselSpecificAttribute ManageCrewCertificate
        {
            get { return Entity == null ? null : Entity.ManageCrewCertificate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManageCrewCertificate, value))
                    {
                        Entity.ManageCrewCertificate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManageCrewCertificate);
                }
            }
        }

        #endregion

        #region Extra Info

        public VesselSpecificAttribute AccesstoAllotments
        {
            get { return Entity == null ? null : Entity.AccesstoAllotments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoAllotments, value))
                    {
                        Entity.AccesstoAllotments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccesstoAllotments);
                }
            }
        }

        public VesselSpecificAttribute AccesstoCrewManagement
        {
            get { return Entity == null ? null : Entity.AccesstoCrewManagement; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoCrewManagement, value))
                    {
                        Entity.AccesstoCrewManagement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccesstoCrewManagement);
                }
            }
        }

        public VesselSpecificAttribute AccesstoCrewOBAccounts
        {
            get { return Entity == null ? null : Entity.AccesstoCrewOBAccounts; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccesstoCrewOBAccounts, value))
                    {
                        Entity.AccesstoCrewOBAccounts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccesstoCrewOBAccounts);
                }
            }
        }

        public VesselSpecificAttribute JoiningBriefingOverdueDays
        {
            get { return Entity == null ? null : Entity.JoiningBriefingOverdueDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoiningBriefingOverdueDays, value))
                    {
                        Entity.JoiningBriefingOverdueDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JoiningBriefingOverdueDays);
                }
            }
        }

        public VesselSpecificAttribute AppraisalNextReviewSpan
        {
            get { return Entity == null ? null : Entity.AppraisalNextReviewSpan; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AppraisalNextReviewSpan, value))
                    {
                        Entity.AppraisalNextReviewSpan = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalNextReviewSpan);
                }
            }
        }

        public VesselSpecificAttribute VesselCrewRejoiningDetail
        {
            get { return Entity == null ? null : Entity.VesselCrewRejoiningDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCrewRejoiningDetail, value))
                    {
                        Entity.VesselCrewRejoiningDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCrewRejoiningDetail);
                }
            }
        }


        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public VesselCharacteristic VesselCharacteristic
        {
            get
            {
                return Entity == null ? null : Entity.VesselCharacteristic;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCharacteristic, value))
                    {
                        Entity.VesselCharacteristic = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCharacteristic);
                }
            }
        }

        public string VesselCheifEngineer
        {
            get { return Entity == null ? null : Entity.VesselCheifEngineer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCheifEngineer, value))
                    {
                        Entity.VesselCheifEngineer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCheifEngineer);
                }
            }
        }

        /// <summary>
        /// Null clears the date. There is no range or ordering check against other dates here.
        /// </summary>
        public DateTime? VesselCheifEngineerReliefDueDate
        {
            get { return Entity == null ? (DateTime?)null : Entity.VesselCheifEngineerReliefDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCheifEngineerReliefDueDate, value))
                    {
                        Entity.VesselCheifEngineerReliefDueDate = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => VesselCheifEngineerReliefDueDate);
                }
            }
        }

        public VesselExtraInfo VesselExtraInfo
        {
            get
            {
                return Entity == null ? null : Entity.VesselExtraInfo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselExtraInfo, value))
                    {
                        Entity.VesselExtraInfo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselExtraInfo);
                }
            }
        }


        public string VesselMaster
        {
            get { return Entity == null ? null : Entity.VesselMaster; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMaster, value))
                    {
                        Entity.VesselMaster = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselMaster);
                }
            }
        }

        public DateTime? VesselMasterReliefDueDate
        {
            get { return Entity == null ? (DateTime?)null : Entity.VesselMasterReliefDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMasterReliefDueDate, value))
                    {
                        Entity.VesselMasterReliefDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselMasterReliefDueDate);
                }
            }
        }
        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// The entity is wrapped as given, and dirty marking starts on by default.
        /// </summary>
        public VesselCrewTabDetailViewModel(VesselCrewTabDetail entity, INavigationContext context) : this(entity, context, true) { }
        public VesselCrewTabDetailViewModel(VesselCrewTabDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This wraps a fresh empty entity. Dirty marking starts on by default.
        /// </summary>
        public VesselCrewTabDetailViewModel(INavigationContext context) : this(context, true) { }
        public VesselCrewTabDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCrewTabDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This skips OnInitialised, so the nested models and the capacity rule are not set up and
        /// stay null or absent.
        /// </summary>
        public VesselCrewTabDetailViewModel() : base()
        { }
        /// <summary>
        /// InitialiseDetails runs first because it needs a non-null entity and creates the nested
        /// models that Validate and the save steps rely on.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseDetails();
            CreateValidations();
        }

        /// <summary>
        /// Identity is the vessel id alone. Two models for the same vessel count as equal whatever
        /// their other values.
        /// </summary>
        public bool Equals(VesselCrewTabDetailViewModel vm)
        {
            return Equals(vm.VesId, VesId);
        }
        #endregion

        #region Nested VMs

        private VesselCharacteristicViewModel _vesselCharacteristicDetail;
        public VesselCharacteristicViewModel VesselCharacteristicDetail
        {
            get { return _vesselCharacteristicDetail; }
            set { Set(() => VesselCharacteristicDetail, ref _vesselCharacteristicDetail, value); }
        }

        private VesselExtraInfoViewModel _vesselExtraDetail;
        public VesselExtraInfoViewModel VesselExtraDetail
        {
            get { return _vesselExtraDetail; }
            set { Set(() => VesselExtraDetail, ref _vesselExtraDetail, value); }
        }

        /// <summary>
        /// This reads and writes only the first safety info entry. With no entries the getter
        /// returns 0, not null, and the setter silently does nothing, because no entry is created
        /// here.
        /// </summary>
        public Int32? LsaCapacity
        {
            get
            {
                return Entity == null || Entity.VesSafetyInfos == null || !Entity.VesSafetyInfos.Any() ? 0 : Entity.VesSafetyInfos.FirstOrDefault().LsaCapacity;
            }
            set
            {
                if (Entity != null && Entity.VesSafetyInfos != null && Entity.VesSafetyInfos.Any())
                {
                    // The comparison goes through the getter, so a stored 0 and an incoming 0
                    // count as unchanged.
                    if (!Equals(LsaCapacity, value))
                    {
                        // Null is stored as 0, so clearing the field and entering 0 are
                        // indistinguishable after the set.
                        Entity.VesSafetyInfos.FirstOrDefault().LsaCapacity = (value != null && value.HasValue) ? value.Value : 0;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LsaCapacity);
                }
            }
        }


        private List<VesselAccomodationAndCategoryViewModel> _accommodationList;
        public List<VesselAccomodationAndCategoryViewModel> AccommodationList
        {
            get { return _accommodationList; }
            set { Set(() => AccommodationList, ref _accommodationList, value); }
        }

        #endregion

        #region UpdateEntity
        /// <summary>
        /// The accommodation rows and the alcohol flag live in the nested models and the list, not
        /// the entity. They must be copied in before the service call, or the save sends stale
        /// values.
        /// </summary>
        protected override System.Threading.Tasks.Task<UpdateResponse<VesselCrewTabDetail>> ExecuteSave(VesselCrewTabDetail entity, System.Threading.CancellationToken token)
        {
            UpdateAccommodationDetails();
            UpdateAlcoholProhibited();
            return VMService.DataService.VesselServiceCoreAPI.SaveVesselCrewTabDetail(entity, true, token);
        }

        /// <summary>
        /// Every part is evaluated, with no short circuit, so all errors show at once. A missing
        /// nested model counts as a failure.
        /// </summary>
        public override bool Validate()
        {
            var validate = true;
            validate &= VesselCharacteristicDetail != null && VesselCharacteristicDetail.Validate();
            validate &= VesselExtraDetail != null && VesselExtraDetail.Validate();

            // Accommodation rows are checked only when at least one row is dirty. Once any row is
            // dirty, every row is validated, including untouched ones.
            if (AccommodationList != null && AccommodationList.Any(x => x.IsDirty))
            {
                foreach (var item in AccommodationList)
                {
                    validate &= item.Validate();
                }
            }
            // The non-short-circuit & runs base validation even when the nested checks already
            // failed.
            var result = base.Validate() & validate;
            return result;
        }

        #endregion

        protected override string GetSuccessSaveMessage(VesselCrewTabDetail entity)
        {
            return "Crew details saved successfully.";
        }

        protected override string GetSuccessCreateMessage(VesselCrewTabDetail entity)
        {
            return "Crew details saved successfully.";
        }

        private void CreateValidations()
        {
            // Null counts as 0. For example, 15000 passes and 15001 fails. An empty string means
            // valid.
            AddPropertyValidation(() => LsaCapacity, () => (LsaCapacity ?? 0) > 15000 ? "LSA capacity cannot be greater than 15000." : string.Empty);
        }

        /// <summary>
        /// This rebuilds the entity's accommodation collection from the list. A null or empty list
        /// leaves the existing collection untouched rather than clearing it.
        /// </summary>
        private void UpdateAccommodationDetails()
        {
            if (Entity != null && AccommodationList != null && AccommodationList.Any())
            {
                Entity.VesAccommodations = new List<VesAccommodation>();
                foreach (var vm in AccommodationList)
                {
                    var entity = new VesAccommodation();
                    // A blank berth or cabin count is saved as 0.
                    entity.NumberofBerths = vm.NumberofBerths ?? 0;
                    entity.NumberofCabins = vm.NumberofCabins ?? 0;
                    entity.VacId = vm.VacId;
                    entity.VamId = vm.VamId;
                    Entity.VesAccommodations.Add(entity);
                }
            }
        }

        private void UpdateAlcoholProhibited()
        {
            // This is skipped when either the entity's characteristic or the nested model is
            // missing. In that case the entity keeps its previous flag.
            if (Entity != null && Entity.VesselCharacteristic != null && VesselCharacteristicDetail != null)
            {
                // The nullable checkbox maps to a byte. Only true gives 1, and both false and null
                // give 0.
                Entity.VesselCharacteristic.IsAlcoholProhibited = (VesselCharacteristicDetail.AlcoholProhibited.HasValue && VesselCharacteristicDetail.AlcoholProhibited.Value) ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// The entity must be non-null here. Missing child objects are created so the nested models
        /// always wrap the entity's own instances, and edits made through them land in the saved
        /// entity.
        /// </summary>
        private void InitialiseDetails()
        {
            if (Entity.VesSafetyInfos == null)
            {
                Entity.VesSafetyInfos = new List<VesSafetyInfo>();
            }

            // This goes through the property setter, so creating the default object passes through
            // the normal dirty tracking.
            if (VesselCharacteristic == null)
            {
                VesselCharacteristic = new VesselCharacteristic();
            }

            if (VesselExtraInfo == null)
            {
                VesselExtraInfo = new VesselExtraInfo();
            }

            VesselCharacteristicDetail = VesselCharacteristic != null ? new VesselCharacteristicViewModel(VesselCharacteristic, NavigationContext, IsMarkDirty) : new VesselCharacteristicViewModel(new VesselCharacteristic(), NavigationContext, IsMarkDirty);
            VesselExtraDetail = VesselExtraInfo != null ? new VesselExtraInfoViewModel(VesselExtraInfo, NavigationContext, IsMarkDirty) : new VesselExtraInfoViewModel(new VesselExtraInfo(), NavigationContext, IsMarkDirty);
        }

        #region Cleanup
        /// <summary>
        /// Nested models are cleaned up before base cleanup and set to null, so later Validate
        /// calls treat them as missing. Rows have their dirty flags cleared before the list is
        /// emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselCharacteristicDetail != null)
            {
                VesselCharacteristicDetail.Cleanup();
                VesselCharacteristicDetail = null;
            }

            if (VesselExtraDetail != null)
            {
                VesselExtraDetail.Cleanup();
                VesselExtraDetail = null;
            }

            if (AccommodationList != null)
            {
                if (AccommodationList.Any())
                {
                    AccommodationList.ForEach(x => x.ClearIsDirty());
                }
                AccommodationList.ForEach(x => x.ClearIsDirty());
                AccommodationList.Clear();
                AccommodationList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
