/*
 * Backs a per-vessel inspection summary for a landing view: it forwards vessel details and
 * inspection, finding and action counts to the wrapped entity, and adds view-only state the entity
 * does not hold. Three tile objects can be built from the overdue-inspection, outstanding-finding
 * and overdue-finding counts, each carrying a filter type and routing clicks through ActionMethod
 * to a delegate the owner assigns. A lazily created command fetches the vessel's senior officers
 * asynchronously and fills the master and chief engineer names. Cleanup drops the command and
 * delegate, cleans up the tiles and then hands over to the base wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeInspection;
using EvraTo.Framework.Common.ViewModel;
using ComponentModel = System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Shared;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model wrapper for the <see cref="OfficeInspectionSummaries"/> entity.
    /// </summary>
    public partial class OfficeInspectionSummariesViewModel : BaseEntityWrapper<OfficeInspectionSummaries>
    {
        /// <summary>
        /// Backing fields of the three tile properties at the end of the class; they stay null
        /// until OnInitialised builds them and are set back to null by Cleanup.
        /// </summary>
        private LandingPageDetails _inspectionsOverdueCount;
        private LandingPageDetails _allOutStandingCount;
        private LandingPageDetails _allOverDueCount;


        #region Property Created
        /// <summary>
        /// A public field set by the owning view; ActionMethod calls it with the tile that was
        /// activated, and while it is null tile clicks do nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        private Boolean _isTotalSelected;
        private Boolean _isDueSelected;
        private Boolean _isOverDueSelected;
        private Boolean _isOutStandingSelected;
        private Boolean _isOverDueWithFindingSelected;
        private Boolean _isTotalFindingSelected;
        private Boolean _isOutstandingFindingSelected;
        private Boolean _isOverDueFindingSelected;
        private Boolean _istotalActionSelected;
        private Boolean _isNewActionSelected;
        #endregion

        #region Constructors

        #endregion

        #region Validatable properties

        /// <summary>
        /// Sets and gets the VesselId.
        /// </summary>
        public global::System.String VesselId
        {
            // Every entity-backed property below follows one pattern: the getter returns the
            // type's default when no entity is attached, and the setter ignores writes in that
            // case.
            get { return Entity != null ? Entity.VesselId : default(global::System.String); }
            set
            {
                if (Entity != null)
                {
                    // Only a differing value is written and marks the wrapper dirty, but the
                    // change notification below is raised on every write with an entity present.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Sets and gets the VesselName.
        /// </summary>
        public global::System.String VesselName
        {
            // VesselName and VesselType are plain strings copied onto the entity; the same ordinal
            // string comparison applies, so "" over null counts as a change.
            get { return Entity != null ? Entity.VesselName : default(global::System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Sets and gets the VesselType.
        /// </summary>
        public global::System.String VesselType
        {
            get { return Entity != null ? Entity.VesselType : default(global::System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }
        /// <summary>
        /// Sets and gets the VesselBuilt.
        /// </summary>
        public global::System.Nullable<System.DateTime> VesselBuilt
        {
            // VesselBuilt is nullable, so equality follows boxed Nullable rules: null equals null,
            // and two dates with equal ticks count as unchanged.
            get { return Entity != null ? Entity.VesselBuilt : default(global::System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselBuilt, value))
                    {
                        Entity.VesselBuilt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuilt);
                }
            }
        }
        /// <summary>
        /// Sets and gets the VesselAge.
        /// </summary>
        public global::System.String VesselAge
        {
            // VesselAge is held as a string independently of VesselBuilt; nothing here derives one
            // from the other.
            get { return Entity != null ? Entity.VesselAge : default(global::System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAge, value))
                    {
                        Entity.VesselAge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAge);
                }
            }
        }
        /// <summary>
        /// Sets and gets the RiskProfile.
        /// </summary>
        public global::System.Int32 RiskProfile
        {
            // An int: with no entity this reads 0, the same as a genuine profile of 0.
            get { return Entity != null ? Entity.RiskProfile : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskProfile, value))
                    {
                        Entity.RiskProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskProfile);
                }
            }
        }
        /// <summary>
        /// Sets and gets the TotalInspections.
        /// </summary>
        public global::System.Int32 TotalInspections
        {
            get { return Entity != null ? Entity.TotalInspections : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalInspections, value))
                    {
                        Entity.TotalInspections = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInspections);
                }
            }
        }
        /// <summary>
        /// Sets and gets the InspectionsDue.
        /// </summary>
        public global::System.Int32 InspectionsDue
        {
            get { return Entity != null ? Entity.InspectionsDue : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionsDue, value))
                    {
                        Entity.InspectionsDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionsDue);
                }
            }
        }
        /// <summary>
        /// Sets and gets the InspectionsOverdue.
        /// </summary>
        public global::System.Int32 InspectionsOverdue
        {
            // This count seeds the overdue-inspections tile in OnInitialised; the tile holds a
            // copy, so later changes here do not update it.
            get { return Entity != null ? Entity.InspectionsOverdue : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionsOverdue, value))
                    {
                        Entity.InspectionsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionsOverdue);
                }
            }
        }
        /// <summary>
        /// Sets and gets the InspectionsWithFindingsOutstanding.
        /// </summary>
        public global::System.Int32 InspectionsWithFindingsOutstanding
        {
            get { return Entity != null ? Entity.InspectionsWithFindingsOutstanding : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionsWithFindingsOutstanding, value))
                    {
                        Entity.InspectionsWithFindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionsWithFindingsOutstanding);
                }
            }
        }
        /// <summary>
        /// Sets and gets the InspectionsWithFindingsOverdue.
        /// </summary>
        public global::System.Int32 InspectionsWithFindingsOverdue
        {
            get { return Entity != null ? Entity.InspectionsWithFindingsOverdue : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionsWithFindingsOverdue, value))
                    {
                        Entity.InspectionsWithFindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionsWithFindingsOverdue);
                }
            }
        }
        /// <summary>
        /// Sets and gets the TotalFindings.
        /// </summary>
        public global::System.Int32 TotalFindings
        {
            get { return Entity != null ? Entity.TotalFindings : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalFindings, value))
                    {
                        Entity.TotalFindings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalFindings);
                }
            }
        }
        /// <summary>
        /// Sets and gets the FindingsOutstanding.
        /// </summary>
        public global::System.Int32 FindingsOutstanding
        {
            // Seeds the all-outstanding findings tile; as with the other tile counts, the value is
            // copied when the tile is built.
            get { return Entity != null ? Entity.FindingsOutstanding : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FindingsOutstanding, value))
                    {
                        Entity.FindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingsOutstanding);
                }
            }
        }
        /// <summary>
        /// Sets and gets the FindingsOverdue.
        /// </summary>
        public global::System.Int32 FindingsOverdue
        {
            // Seeds the all-overdue findings tile, again as a one-time copy.
            get { return Entity != null ? Entity.FindingsOverdue : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FindingsOverdue, value))
                    {
                        Entity.FindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingsOverdue);
                }
            }
        }
        /// <summary>
        /// Sets and gets the TotalActions.
        /// </summary>
        public global::System.Int32 TotalActions
        {
            get { return Entity != null ? Entity.TotalActions : default(global::System.Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalActions, value))
                    {
                        Entity.TotalActions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalActions);
                }
            }
        }
        /// <summary>
        /// Sets and gets the ShipMaster.
        /// </summary>
        public global::System.String ShipMaster
        {
            // ShipMaster is stored on the entity and is separate from VesselMasterName, which is
            // filled only by the senior-officer fetch.
            get { return Entity != null ? Entity.ShipMaster : default(global::System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipMaster, value))
                    {
                        Entity.ShipMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipMaster);
                }
            }
        }
        /// <summary>
        /// Sets and gets the IsNextPositionAvailable.
        /// </summary>
        public global::System.Boolean IsNextPositionAvailable
        {
            // A bool that reads false with no entity; it otherwise follows the same pattern as the
            // other properties.
            get { return Entity != null ? Entity.IsNextPositionAvailable : default(global::System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }
        #endregion

        #region Non-validatable properties

        /// <summary>
        /// Builds the three tiles from the current entity counts; with no entity attached each tile
        /// shows 0 because the count getters fall back to default. Each assignment goes through a
        /// property setter, so bound views are notified of every new tile.
        /// </summary>
        private void OnInitialised()
        {
            // Convert.ToInt32 on an Int32 returns it unchanged, so with 4 overdue inspections the
            // tile's value is 4. CommandData points at ActionMethod rather than at the delegate
            // itself, so a delegate assigned later is still reached.
            InspectionsOverdueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(InspectionsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.OverDue
            };
            // FindingsOutstanding, not InspectionsWithFindingsOutstanding, feeds this tile, paired
            // with the AllOutStanding filter.
            AllOutStandingCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOutstanding),
                CommandData = ActionMethod,
                Type = InspectionsFilter.AllOutStanding
            };

            // Likewise, FindingsOverdue feeds the AllOverDues filter tile.
            AllOverDueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.AllOverDues
            };
        }
        #endregion

        #region Methods

        #endregion

        #region Commands

        private RelayCommand _vesselMasterCommand;
        private String _vesselMasterName;
        private String _chiefEnggName;
        public RelayCommand VesselMasterCommand
        {
            // Created on first access and cached, so every binding shares one command instance
            // until Cleanup clears the field, after which the next access builds a fresh one.
            get { return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster)); }
        }

        /// <summary>
        /// Forwards a tile activation to the owner's delegate; with no delegate assigned the call
        /// returns without effect, so tiles built before the owner wires it up do not throw.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }


        /// <summary>
        /// Runs as async void because it is the RelayCommand action, so the command returns at the
        /// first await and no caller observes completion or receives its exceptions. The busy state
        /// is raised for the duration instead.
        /// </summary>
        private async void GetVesselMaster()
        {

            AddIsBusy();
            // The previous token is released before a new one is created, and only the new token
            // is passed to the service call below.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A blank or whitespace VesselId skips the fetch, leaving seniorOfficer null so
                // both names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // The service receives the new token; if it cancels, the
                    // OperationCanceledException is caught and ignored, and any other exception
                    // leaves through the finally block.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so each AddIsBusy above is
                // matched by exactly one RemoveIsBusy.
                RemoveIsBusy();
            }
            // A cancelled fetch is swallowed and leaves the list null, so cancellation also clears
            // both names rather than keeping earlier ones.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // The first officer whose Rank equals the Master key supplies the name; if none
                // matches, FirstOrDefault yields null. For example, a list with only a Master
                // entry sets VesselMasterName and leaves ChiefEnggName null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == (OnBoardCrewRank.Master).GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == (OnBoardCrewRank.ChiefEngineer).GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
            

        }
        #endregion

        /// <summary>
        /// Cleans up all resources used by OfficeInspectionSummariesViewModel.
        /// </summary>
        public override void Cleanup()
        {

            // Releasing the command and the owner's delegate first means a tile activated after
            // cleanup reaches ActionMethod with no delegate and does nothing.
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }

            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            // Each tile is cleaned up before being released; assigning null through the property
            // raises a change notification so bound views drop the old tile.
            if (InspectionsOverdueCount != null)
            {
                InspectionsOverdueCount.Cleanup();
                InspectionsOverdueCount = null;
            }

            if (AllOutStandingCount != null)
            {
                AllOutStandingCount.Cleanup();
                AllOutStandingCount = null;
            }

            if (AllOverDueCount != null)
            {
                AllOverDueCount.Cleanup();
                AllOverDueCount = null;
            }

            // The base wrapper is cleaned up last, after this class has released everything it
            // created.
            base.Cleanup();
        }

        public String VesselMasterName
        {
            // Not entity-backed: the officer names live only in this view model, are not marked
            // dirty, and are notified on every assignment, including repeats.
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public String ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        public LandingPageDetails InspectionsOverdueCount
        {
            // The tile properties store whatever is assigned, including null during Cleanup, and
            // notify unconditionally.
            get { return _inspectionsOverdueCount; }
            set
            {
                _inspectionsOverdueCount = value;
                RaisePropertyChanged(() => InspectionsOverdueCount);
            }
        }

        public LandingPageDetails AllOutStandingCount
        {
            get { return _allOutStandingCount; }
            set
            {
                _allOutStandingCount = value;
                RaisePropertyChanged(() => AllOutStandingCount);
            }
        }

        public LandingPageDetails AllOverDueCount
        {
            get { return _allOverDueCount; }
            set
            {
                _allOverDueCount = value;
                RaisePropertyChanged(() => AllOverDueCount);
            }
        }
    }
}
