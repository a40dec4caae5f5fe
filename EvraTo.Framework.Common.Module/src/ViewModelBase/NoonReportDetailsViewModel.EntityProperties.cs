/*
 * Binds a NoonReportDetails entity and its section objects to the screen. Scalar and section
 * properties write back to the entity, mark the report dirty on a real change, and notify on every
 * accepted set. The List-typed entity properties write back without notifying. The history lists,
 * the ice flag, the entry event id and the NavigationDetail child view model are kept in backing
 * fields through Set, and ExecuteSave never sends them, because it sends only the entity.
 * ValidationComment is the only property that passes through the changing and changed hooks.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Resource.Models.Common;
using EvraTo.DataServices.Shared.Contracts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps a NoonReportDetails entity for the screen. Reads return null or false while
    /// Entity is null, and writes are then ignored. Writes that change a value mark the report
    /// dirty through AddConditionalIsDirty.
    /// </summary>
    public partial class NoonReportDetailsViewModel : BaseEntityWrapper<NoonReportDetails>
    {
        [ExcludeFromCodeCoverage]
        public string PlkIdEventVerificationStatus
        {
            get
            {
                return Entity != null ? Entity.PlkIdEventVerificationStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The report is marked dirty only on a real change, but PropertyChanged below
                    // is raised even when the value is equal, so bindings still refresh. While
                    // Entity is null, the write is dropped and no notification is raised.
                    if (!object.Equals(Entity.PlkIdEventVerificationStatus, value))
                    {
                        Entity.PlkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdEventVerificationStatus);
                }
            }
        }

        /// <summary>
        /// Unless the section type overrides Equals, this compares references. Changing fields
        /// inside the current navigation object therefore never passes through this setter and
        /// never marks the report dirty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NoonReportNavigation NoonReportNvaigation
        {
            get
            {
                // UpdatedPosDesc and both success-message methods read this section straight from
                // the entity. A null section here gives the Noon wording and leaves the position
                // description untouched.
                return Entity != null ? Entity.NoonReportNvaigation : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoonReportNvaigation, value))
                    {
                        Entity.NoonReportNvaigation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportNvaigation);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportWeather NoonReportWeather
        {
            get
            {
                return Entity != null ? Entity.NoonReportWeather : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over an existing section counts as a change. It removes the
                    // section from the entity and marks the report dirty.
                    if (!object.Equals(Entity.NoonReportWeather, value))
                    {
                        Entity.NoonReportWeather = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportWeather);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportVesselDraft NoonReportVesselDraft
        {
            get
            {
                return Entity != null ? Entity.NoonReportVesselDraft : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoonReportVesselDraft, value))
                    {
                        Entity.NoonReportVesselDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportVesselDraft);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportSlipAndPowerOutput NoonReportSlipAndPowerOutput
        {
            get
            {
                return Entity != null ? Entity.NoonReportSlipAndPowerOutput : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoonReportSlipAndPowerOutput, value))
                    {
                        Entity.NoonReportSlipAndPowerOutput = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportSlipAndPowerOutput);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportConsumptionCapacityRob NoonReportConsumptionCapacityRob
        {
            get
            {
                return Entity != null ? Entity.NoonReportConsumptionCapacityRob : null;
            }
            set
            {
                if (Entity != null)
                {
                    // This is the same reference-or-override comparison as the navigation section.
                    // Replacing the section with a new object that holds equal data still counts
                    // as a change, unless the type overrides Equals.
                    if (!object.Equals(Entity.NoonReportConsumptionCapacityRob, value))
                    {
                        Entity.NoonReportConsumptionCapacityRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportConsumptionCapacityRob);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportFreshWaterLubeOil NoonReportFreshWaterLubeOil
        {
            get
            {
                return Entity != null ? Entity.NoonReportFreshWaterLubeOil : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoonReportFreshWaterLubeOil, value))
                    {
                        Entity.NoonReportFreshWaterLubeOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportFreshWaterLubeOil);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public NoonReportFuelRob FuelRob
        {
            get
            {
                return Entity != null ? Entity.FuelRob : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelRob, value))
                    {
                        Entity.FuelRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelRob);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public EventXMLDetails EventDetails
        {
            get
            {
                return Entity != null ? Entity.EventDetails : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventDetails, value))
                    {
                        Entity.EventDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDetails);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public bool IsAcknowledged
        {
            get
            {
                // When there is no entity this reads false, the same as an unset flag.
                return Entity != null ? Entity.IsAcknowledged : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both flags are boxed and compared by value. Setting false on an unset flag
                    // is not a change, so it causes no dirty mark, though it still notifies.
                    if (!object.Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAcknowledged);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public string SpaId
        {
            get
            {
                return Entity != null ? Entity.SpaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public bool SpaOffHire
        {
            get
            {
                return Entity != null ? Entity.SpaOffHire : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing this flag does not clear PlkIdOffHireType. The offhire rule from
                    // SetOtherEventsValidations reads this flag each time it is evaluated, so once
                    // the flag is false it stops reporting a blank type.
                    if (!object.Equals(Entity.SpaOffHire, value))
                    {
                        Entity.SpaOffHire = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaOffHire);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public string PlkIdOffHireType
        {
            get
            {
                return Entity != null ? Entity.PlkIdOffHireType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdOffHireType, value))
                    {
                        // The offhire rule reads this property again each time it is evaluated.
                        // For example, with SpaOffHire true, an empty or whitespace type yields
                        // "Offhire type cannot be blank." and any non-blank id yields an empty
                        // string.
                        Entity.PlkIdOffHireType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdOffHireType);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public bool IsDataCorrected
        {
            get
            {
                return Entity != null ? Entity.IsDataCorrected : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDataCorrected, value))
                    {
                        // Setting this flag adds no validation by itself. The reason rule exists
                        // only after SetReasonValidation has been called, and it then reads this
                        // flag whenever it is evaluated.
                        Entity.IsDataCorrected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDataCorrected);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public string ReasonForDataCorrection
        {
            get
            {
                return Entity != null ? Entity.ReasonForDataCorrection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonForDataCorrection, value))
                    {
                        // The reason rule treats whitespace as blank. With IsDataCorrected true,
                        // the text "  " still yields "Reason cannot be blank."
                        Entity.ReasonForDataCorrection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonForDataCorrection);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public string ValidationComment
        {
            get
            {
                return Entity != null ? Entity.ValidationComment : null;
            }
            set
            {
                if (Entity != null)
                {
                    // This hook may rewrite the incoming value before the equality check. The
                    // comparison and the dirty marking then use the rewritten value.
                    OnValidationCommentChanging(ref value);
                    if (!object.Equals(Entity.ValidationComment, value))
                    {
                        Entity.ValidationComment = value;
                        AddConditionalIsDirty();
                        // This runs only when the stored comment actually changed, not on every
                        // set.
                        OnValidationCommentChanged();
                    }
                    RaisePropertyChanged(() => ValidationComment);
                }
            }
        }

        #region Designer Constructors

        /// <summary>
        /// By default, dirty marking starts as soon as the wrapper is built.
        /// </summary>
        public NoonReportDetailsViewModel(NoonReportDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The constructors differ only in what they give the base. This one wraps the given entity
        /// and passes false as the third base argument. The context-only constructor wraps a new
        /// NoonReportDetails and passes true there.
        /// </summary>
        public NoonReportDetailsViewModel(NoonReportDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, matching the entity-taking overload.
        /// </summary>
        public NoonReportDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public NoonReportDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NoonReportDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Only the base's parameterless constructor runs, with no entity and no context supplied.
        /// Every wrapped property then reads null or false, and every write is dropped.
        /// </summary>
        public NoonReportDetailsViewModel()
        {
        }

        #endregion Designer Constructors

        #region Property custom change hooks

        /// <summary>
        /// Both hooks have empty bodies. The incoming comment is stored as given, and a change
        /// triggers nothing beyond dirty marking and the notification.
        /// </summary>
        private void OnValidationCommentChanged()
        {
        }

        private void OnValidationCommentChanging(ref string value)
        {
        }

        #endregion Property custom change hooks
        /// <summary>
        /// This setter does not link the child to the entity's navigation section, and it makes no
        /// Cleanup call on a child it replaces. Only Cleanup releases the current one.
        /// </summary>
        public NoonReportNavigationViewModel NavigationDetail
        {
            get { return _navigationDetail; }
            set { Set(() => NavigationDetail, ref _navigationDetail, value); }
        }
        [ExcludeFromCodeCoverage]
        public List<NoonReport24Hweather> NoonReport24Weather
        {
            get
            {
                return Entity != null ? Entity.NoonReport24Weather : null;
            }
            set
            {
                // The List type does not override Equals, so this is a reference comparison.
                // Editing the existing list in place never marks the report dirty; only assigning
                // a different list does. Unlike the scalar properties, these list setters raise no
                // PropertyChanged.
                if (Entity != null && !object.Equals(Entity.NoonReport24Weather, value))
                {
                    Entity.NoonReport24Weather = value;
                    AddConditionalIsDirty();
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public List<EvraTo.Contracts.Custom.VoyageReporting.VoyageRunningHour> VoyageRunningHourList
        {
            get
            {
                return Entity != null ? Entity.VoyageRunningHourList : null;
            }
            set
            {
                // This is the same reference check as NoonReport24Weather. Editing this list and
                // then assigning it back is not a change, so the report stays clean.
                if (Entity != null && !object.Equals(Entity.VoyageRunningHourList, value))
                {
                    Entity.VoyageRunningHourList = value;
                    AddConditionalIsDirty();
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public List<SeaPassageBreak> SeaPassageBreaks
        {
            get
            {
                return Entity != null ? Entity.SeaPassageBreaks : null;
            }
            set
            {
                if (Entity != null && !object.Equals(Entity.SeaPassageBreaks, value))
                {
                    Entity.SeaPassageBreaks = value;
                    AddConditionalIsDirty();
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public List<SeapassageNoonSynopsis> NoonSynopsis
        {
            get
            {
                return Entity != null ? Entity.NoonSynopsis : null;
            }
            set
            {
                // Assigning null while the entity holds a list counts as a change. It clears the
                // entity's synopsis list and marks the report dirty.
                if (Entity != null && !object.Equals(Entity.NoonSynopsis, value))
                {
                    Entity.NoonSynopsis = value;
                    AddConditionalIsDirty();
                }
            }
        }
        [ExcludeFromCodeCoverage]
        public List<NoonReportComment> NoonComments
        {
            get
            {
                return Entity != null ? Entity.NoonComments : null;
            }
            set
            {
                if (Entity != null && !object.Equals(Entity.NoonComments, value))
                {
                    Entity.NoonComments = value;
                    AddConditionalIsDirty();
                }
            }
        }
        /// <summary>
        /// ExecuteSave sends only the entity, so these history lists are display data that is never
        /// saved with the report. Replacing them makes no AddConditionalIsDirty call.
        /// </summary>
        public List<PosCharterHistory> CharterHistory
        {
            get { return _charterHistory; }
            set { Set(() => CharterHistory, ref _charterHistory, value); }
        }
        public List<VoyageDailyOrderDetailsResponse> DailyHistory
        {
            get { return _dailyHistory; }
            set { Set(() => DailyHistory, ref _dailyHistory, value); }
        }
        public List<VoyageDailyOrderDetailsResponse> VoyageOrderHistory
        {
            get { return _voyageOrderHistory; }
            set { Set(() => VoyageOrderHistory, ref _voyageOrderHistory, value); }
        }

        /// <summary>
        /// This flag is kept only on the view model, and nothing in the save path copies it into
        /// the entity.
        /// </summary>
        public bool IsEventInIceCondition
        {
            get { return _isEventInIceCondition; }
            set { Set(() => IsEventInIceCondition, ref _isEventInIceCondition, value); }
        }
        /// <summary>
        /// Like the ice flag, this id is view state only, and replacing it does not mark the report
        /// dirty.
        /// </summary>
        public string EntryEventId
        {
            get { return _entryEventId; }
            set { Set(() => EntryEventId, ref _entryEventId, value); }
        }

        #region Save Methods
        #endregion
        /// <summary>
        /// The label is kept until the next call and affects both the create and update messages.
        /// Cleanup does not reset it.
        /// </summary>
        public void SetCurrentEventLabel(string label)
        {
            // A null or whitespace label makes both messages fall back to the Eosp or Noon
            // wording. Passing null is therefore the way to drop an earlier label.
            _eventLabel = label;
        }
    }
}
