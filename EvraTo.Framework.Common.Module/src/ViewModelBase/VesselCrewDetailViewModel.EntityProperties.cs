/*
 * Wraps a VesselCrewDetail entity for binding and exposes its crew fields as change-notifying
 * properties. Each entity-backed setter writes straight through to Entity. It calls
 * AddConditionalIsDirty only when the stored value actually changes, and it raises PropertyChanged
 * whenever an entity exists. SrNo and CrewName live on the view model itself, not on the entity,
 * so editing them never touches Entity or the dirty check. ViewCrew hands the current crew
 * identifiers to a new CrewWorkingListViewModel and navigates to the crew summary, and Cleanup
 * drops the view-crew command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCrewDetailViewModel : BaseEntityWrapper<VesselCrewDetail>
    {
        #region Constructor

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true. The delegated
        /// constructor passes false as the base's third argument, and that is the only base
        /// argument that differs from the new-entity constructors.
        /// </summary>
        public VesselCrewDetailViewModel(VesselCrewDetail entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// OnInitialised runs after the base constructor has received the entity, so initialisation
        /// code can rely on Entity and the navigation context already being set.
        /// </summary>
        public VesselCrewDetailViewModel(VesselCrewDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { OnInitialised(); }

        /// <summary>
        /// Creates a wrapper around a fresh VesselCrewDetail, again with isStartMarkingDirty
        /// defaulting to true.
        /// </summary>
        public VesselCrewDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Passes true as the base's third argument here, against false for a supplied entity, so
        /// the base receives a different flag for a newly created record than for a loaded one.
        /// </summary>
        public VesselCrewDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselCrewDetail(), context, true, isStartMarkingDirty, true) { OnInitialised(); }

        /// <summary>
        /// Does not call OnInitialised and supplies no entity or context. While Entity stays null,
        /// the entity-backed properties below read null and ignore writes.
        /// </summary>
        public VesselCrewDetailViewModel() { }

        #endregion
        #region Private Fields
        #endregion

        #region Properties

        /// <summary>
        /// Row number kept on the view model alone. Set updates _srNo and notifies only if the
        /// value differs, and it has no part in dirty tracking.
        /// </summary>
        public int SrNo
        {
            get { return _srNo; }
            set { Set(() => SrNo, ref _srNo, value); }
        }
        /// <summary>
        /// Display name held in _crewName, separate from the entity's FirstName, MiddleName and
        /// LastName, so changing one never updates the others.
        /// </summary>
        public string CrewName
        {
            get { return _crewName; }
            set { Set(() => CrewName, ref _crewName, value); }
        }

        public string CrwId
        {
            // Returns null when no entity is attached rather than throwing.
            get { return Entity?.CrwId; }
            set
            {
                // With no entity the write is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // The static object.Equals is null-safe and compares strings ordinally. So
                    // null versus "" or "abc" versus "ABC" counts as a change and marks the record
                    // dirty, while assigning the same text again does not.
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;

                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so a bound control re-reads the
                    // property after every write coming from the UI.
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Title repeats the CrwId pattern exactly: write through to Entity, mark dirty only on a
        /// real change, and always notify while an entity exists.
        /// </summary>
        public string Title
        {
            get { return Entity?.Title; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// Name parts are stored separately on the entity. Changing FirstName or LastName here
        /// alters what ViewCrew later passes to the crew summary.
        /// </summary>
        public string FirstName
        {
            get { return Entity?.FirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }


        public string MiddleName
        {
            get { return Entity?.MiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string LastName
        {
            get { return Entity?.LastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string Nationality
        {
            get { return Entity?.Nationality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string Origin
        {
            get { return Entity?.Origin; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Origin, value))
                    {
                        Entity.Origin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Origin);
                }
            }
        }

        public string TechnicalOffice
        {
            get { return Entity?.TechnicalOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        public string CrewManagementOffice
        {
            get { return Entity?.CrewManagementOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewManagementOffice, value))
                    {
                        Entity.CrewManagementOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewManagementOffice);
                }
            }
        }

        /// <summary>
        /// Rank and RankAppliedFor are separate entity fields. Setting one never copies into the
        /// other.
        /// </summary>
        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string CityOfBirth
        {
            get { return Entity?.CityOfBirth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CityOfBirth, value))
                    {
                        Entity.CityOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CityOfBirth);
                }
            }
        }

        public string MaritalStatus
        {
            get { return Entity?.MaritalStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }

        public string Gender
        {
            get { return Entity?.Gender; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        public string RankAppliedFor
        {
            get { return Entity?.RankAppliedFor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankAppliedFor, value))
                    {
                        Entity.RankAppliedFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankAppliedFor);
                }
            }
        }

        public string NearestAirport
        {
            get { return Entity?.NearestAirport; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NearestAirport, value))
                    {
                        Entity.NearestAirport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NearestAirport);
                }
            }
        }

        /// <summary>
        /// Last entity-backed field. A new property should keep the same order of compare, write,
        /// mark dirty, then notify, so the dirty state is already updated when listeners react to
        /// the notification.
        /// </summary>
        public string PCN
        {
            get { return Entity?.PCN; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        #endregion
        #region Command
        /// <summary>
        /// Copies the current CrwId, FirstName and LastName into a new CrewWorkingListViewModel
        /// that shares this NavigationContext. It then passes that view model, with the same CrwId,
        /// to the crew-summary navigation. The values are read at call time, so edits not yet saved
        /// are what the summary receives.
        /// </summary>
        private void ViewCrew()
        {
            // The second constructor argument is false. The property initialisers assign CrewId
            // and the names only after that constructor has returned.
            var crewWorkingListViewModel = new CrewWorkingListViewModel(NavigationContext, false)
            {
                CrewId = CrwId,
                CrewForeName = FirstName,
                CrewSurName=LastName
            };
            // CrwId travels twice, once inside the view model and once as a separate argument. The
            // third argument is null and the fourth is false.
            VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkingListViewModel, CrwId, null, false);
        }
        #endregion

        /// <summary>
        /// Clears the command reference before the base cleanup, so this view model no longer holds
        /// the command once it has been torn down.
        /// </summary>
        public override void Cleanup()
        {
            _viewCrewCommand = null;
            base.Cleanup();
        }
    }
}
