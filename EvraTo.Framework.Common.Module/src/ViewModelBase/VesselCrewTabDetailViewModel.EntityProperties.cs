/*
 * Exposes the fields of a VesselCrewTabDetail entity as bindable properties, each reading through
 * to Entity and writing back only while an entity exists. The constructors that take a navigation
 * context hand the entity to BaseEntityWrapper and then call OnInitialised. OnInitialised fills
 * missing holders, builds the characteristic and extra info child models and registers the LSA
 * capacity rule. The child models and the accommodation list sit in their own fields, apart from
 * Entity, so ExecuteSave has to copy their state back before it sends the entity to the service.
 * Equality uses VesId alone, and the save and create messages share one fixed text.
 */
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
    public partial class VesselCrewTabDetailViewModel : BaseEntityWrapper<VesselCrewTabDetail>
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
            // With no entity the getter returns null, and a binding cannot tell that apart from an
            // attribute that is simply unset.
            get { return Entity == null ? null : Entity.CrewChangePerformedBy; }
            set
            {
                if (Entity != null)
                {
                    // This two-argument Equals resolves to the static object.Equals rather than
                    // the one-argument overload further down. Two nulls therefore count as equal,
                    // and otherwise the stored value's own Equals decides.
                    if (!Equals(Entity.CrewChangePerformedBy, value))
                    {
                        Entity.CrewChangePerformedBy = value;
                        // This is called only after the entity holds the new value, so anything
                        // that reads the dirty state sees the value that caused it.
                        AddConditionalIsDirty();
                    }

                    // The lambda supplies the property name, so renaming the property keeps this
                    // notice in step with it.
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

        /// <summary>
        /// Despite the region name, this and the following attributes are stored directly on the
        /// crew tab entity, not on the VesselExtraInfo object that VesselExtraDetail edits.
        /// </summary>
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


        /// <summary>
        /// VesId is the identity used by Equals further down, so changing it changes which models
        /// compare equal.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    // For strings this comparison is ordinal and case-sensitive, so "V1" after
                    // "v1" is a change, and so is an empty string after null.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// InitialiseDetails assigns a new VesselCharacteristic through this setter when the entity
        /// has none, then builds VesselCharacteristicDetail around the instance present at that
        /// moment. Assigning another object here later does not rebuild that child model, and
        /// UpdateAlcoholProhibited writes its flag into whichever object Entity holds at save time.
        /// </summary>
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
        /// Like VesselCharacteristic, this gets an empty VesselExtraInfo during initialisation when
        /// it is missing, and VesselExtraDetail wraps the instance present then. A later assignment
        /// here leaves that child model in place.
        /// </summary>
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
        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// The entity is wrapped as given, and dirty marking starts on by default.
        /// </summary>
        public VesselCrewTabDetailViewModel(VesselCrewTabDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// This differs from the empty-entity constructor only in passing false instead of true as
        /// the third base argument. The fifth argument is true in both.
        /// </summary>
        public VesselCrewTabDetailViewModel(VesselCrewTabDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // InitialiseDetails reads Entity.VesSafetyInfos with no null check, so a null Entity
            // at this point throws instead of leaving an empty model.
            OnInitialised();
        }

        /// <summary>
        /// This wraps a fresh empty entity. Dirty marking starts on by default.
        /// </summary>
        public VesselCrewTabDetailViewModel(INavigationContext context) : this(context, true) { }
        public VesselCrewTabDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCrewTabDetail(), context, true, isStartMarkingDirty, true)
        {
            // The new entity has no safety list, characteristic or extra info, so initialisation
            // creates all three empty. With no safety record, LsaCapacity reads 0 and its setter
            // ignores input until a record is added.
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
            // The rule registered here reads LsaCapacity, so it only matters once the entity has a
            // safety record. For example, 15001 fails, while 15000, 0 or a null value pass.
            CreateValidations();
        }

        /// <summary>
        /// Identity is the vessel id alone. Two models for the same vessel count as equal whatever
        /// their other values.
        /// </summary>
        public bool Equals(VesselCrewTabDetailViewModel vm)
        {
            // vm must not be null, since its VesId is read first. Two models whose ids are both
            // null count as equal here. This overload does not override object.Equals or
            // GetHashCode, so collections and dictionaries do not call it.
            return Equals(vm.VesId, VesId);
        }

        #endregion
        #region Nested VMs
        /// <summary>
        /// Validate counts a null child model as invalid, and Cleanup sets this to null. A model
        /// that has been cleaned up, or was built with the parameterless constructor, therefore
        /// never validates.
        /// </summary>
        public VesselCharacteristicViewModel VesselCharacteristicDetail
        {
            get { return _vesselCharacteristicDetail; }
            set { Set(() => VesselCharacteristicDetail, ref _vesselCharacteristicDetail, value); }
        }
        /// <summary>
        /// This wraps Entity.VesselExtraInfo as it stood during initialisation. As with
        /// VesselCharacteristicDetail, Validate fails while it is null.
        /// </summary>
        public VesselExtraInfoViewModel VesselExtraDetail
        {
            get { return _vesselExtraDetail; }
            set { Set(() => VesselExtraDetail, ref _vesselExtraDetail, value); }
        }
        /// <summary>
        /// Assigning this list copies nothing into the entity. The entity's VesAccommodations
        /// change only when ExecuteSave runs UpdateAccommodationDetails with a non-empty list.
        /// </summary>
        public List<VesselAccomodationAndCategoryViewModel> AccommodationList
        {
            get { return _accommodationList; }
            set { Set(() => AccommodationList, ref _accommodationList, value); }
        }

        #endregion

        #region UpdateEntity

        #endregion

        /// <summary>
        /// The same fixed text is returned for saves and for creations, so the message does not
        /// tell the user which of the two happened.
        /// </summary>
        protected override string GetSuccessSaveMessage(VesselCrewTabDetail entity)
        {
            return "Crew details saved successfully.";
        }

        /// <summary>
        /// This matches GetSuccessSaveMessage word for word, so changing one without the other
        /// makes the two paths report differently.
        /// </summary>
        protected override string GetSuccessCreateMessage(VesselCrewTabDetail entity)
        {
            return "Crew details saved successfully.";
        }

        #region Cleanup
        #endregion
    }
}
