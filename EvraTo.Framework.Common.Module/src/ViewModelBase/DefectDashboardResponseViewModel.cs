/*
 * Wraps one vessel's defect dashboard response and turns it into landing-page tiles. The
 * constructor runs OnInitialised, which builds nine count tiles that share one parameter
 * dictionary, wraps category rows and grouped system-area rows in child view models, and sets the
 * visibility flags. Every tile and child sends its clicks through ActionMethod to the
 * ActionCommandMethod handler that a consumer attaches. Two lazily created commands look up the
 * master and chief engineer and open the operational-index dialog. Cleanup releases tiles, lists,
 * commands and the handler; the properties read null after it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using DefectDashboardResponse = EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDashboardResponse;
using DefectSystemArea = EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectDashboardResponseViewModel : BaseEntityWrapper<DefectDashboardResponse>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public DefectDashboardResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new DefectDashboardResponse(), context, true)
        {
            // The wrapped record is always a new, empty one, so the tiles show whatever counts a
            // fresh record holds; a null count shows as 0.
            OnInitialised();
        }

        /// <summary>
        /// Read only at click time inside ActionMethod, so a handler attached after construction
        /// still receives clicks from tiles that were built earlier.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        private bool _isJobDivisionVisible;
        private bool _isChecked;
        /// <summary>
        /// Set once during initialisation from VesselBuiltDate. Assigning a new built date later
        /// does not recompute it.
        /// </summary>
        private int _vesselAge;
        private bool _isActionsOpen;
        private string _vesselMasterName;
        private string _chiefEnggName;
        /// <summary>
        /// One instance is handed to every count tile as ParametersData, so a key added or changed
        /// here shows up on all of them.
        /// </summary>
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Holds the overdue count, then the due count, as they were at initialisation.
        /// </summary>
        private List<int?> _jobDivision;
        private List<int?> _jobDivisionList;
        private SpecialisedObservableCollection<DefectCategoryViewModel> _categoriesList;
        private SpecialisedObservableCollection<DefectSystemAreaViewModel> _systemAreaList;
        private SpecialisedObservableCollection<DefectSystemAreaViewModel> _selectedSystemAreaList;
        private bool _isSystemAreaVisible;
        private bool _isSelected;
        private RelayCommand _vesselMasterCommand;
        private RelayCommand _viewVOIDetailsCommand;
        private bool _isSystemAreaSelected;

        /// <summary>
        /// Created with no can-execute check, so the command stays enabled even when VesselId is
        /// blank; the lookup then clears both names.
        /// </summary>
        public RelayCommand VesselMasterCommand => _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
        public RelayCommand ViewVOIDetailsCommand => _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));

        /// <summary>
        /// Runs as async void from the command, so exceptions other than cancellation are not
        /// caught here. Busy state is added before the call and removed in finally, keeping the
        /// busy count balanced even when the request is cancelled.
        /// </summary>
        private async void GetVesselMaster()
        {
            // Busy is added before any await, so the indicator is visible for the whole lookup,
            // including the token swap below.
            AddIsBusy();
            // Releases the previous token before creating a new one, so a repeated click
            // supersedes any lookup still in flight.
            ReleaseCurrentCancelationToken();
            // This token is passed to the service call, so cancelling it on a later click ends
            // this lookup with an OperationCanceledException.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Stays null when the id is blank or the request is cancelled, which sends control to
            // the branch that clears both names.
            List<OnboardSeniorOfficer> seniorOfficer = null;

            try
            {
                // A blank VesselId skips the service call, leaving seniorOfficer null, so both
                // names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // A cancelled request leaves seniorOfficer null, so this attempt clears both
                    // names; a later attempt that completes writes the names again.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                // Runs on success, cancellation and any other exception, so every AddIsBusy above
                // has a matching removal.
                RemoveIsBusy();
            }

            // Both names are written on every completed attempt. An empty or missing result resets
            // them to null instead of keeping stale values.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Takes the first officer whose rank matches. If there are several, only the first
                // is shown; if there are none, the name becomes null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.VesselMaster)).Select(x => x.FullName)
                    .FirstOrDefault();
                // Looked up separately from the master, so one name can be found while the other
                // comes back null.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.FullName)
                   .FirstOrDefault();
            }
            else
            {
                // A blank id, a cancelled request or an empty list all reach this branch.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Every tile, category and system-area entry uses this as its click handler. The click is
        /// forwarded to whoever set ActionCommandMethod and does nothing when no handler is
        /// attached.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // A null handler makes the click a no-op, with no exception.
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// The command has no can-execute check, so it opens the dialog even when VesselId is null
        /// or blank; nothing here checks it first.
        /// </summary>
        private void ViewVOIDetails()
        {
            // Only the vessel id is passed, so the dialog loads everything else on its own.
            CommonViewNavigationParameter navigationParameter = new CommonViewNavigationParameter
            {
                VesselId = VesselId,
            };

            // Passes this view model's NavigationContext along with the parameter, and returns at
            // once without waiting for the dialog.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Nulls the lazily created commands, so a later binding would build fresh ones through the
        /// ?? in the getters. Each tile and list is cleaned before its reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }
            // Each tile is cleaned before its property is set to null, and the null goes through
            // Set, so bindings get a change notice.
            if (Order != null)
            {
                Order.Cleanup();
                Order = null;
            }
            // Cleared after the Order tile's cleanup and before the other tiles' cleanups, so
            // those tiles still hold the shared dictionary but find it empty.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            // Both integer lists are cleared before being dropped, so anything still holding the
            // list sees it empty.
            if (JobDivision != null)
            {
                JobDivision.Clear();
                JobDivision = null;
            }
            if (JobDivisionList != null)
            {
                JobDivisionList.Clear();
                JobDivisionList = null;
            }
            if (Due != null)
            {
                Due.Cleanup();
                Due = null;
            }
            if (Overdue != null)
            {
                Overdue.Cleanup();
                Overdue = null;
            }
            if (OpenDefect != null)
            {
                OpenDefect.Cleanup();
                OpenDefect = null;
            }
            if (ClosedDefect != null)
            {
                ClosedDefect.Cleanup();
                ClosedDefect = null;
            }
            if (OffHireRequired != null)
            {
                OffHireRequired.Cleanup();
                OffHireRequired = null;
            }
            if (DefectRescheduled != null)
            {
                DefectRescheduled.Cleanup();
                DefectRescheduled = null;
            }
            // The child collections are cleaned through their own Cleanup and then dropped; each
            // child view model may still exist if held elsewhere.
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (SelectedSystemAreaList != null)
            {
                SelectedSystemAreaList.Cleanup();
                SelectedSystemAreaList = null;
            }
            if (CategoriesList != null)
            {
                CategoriesList.Cleanup();
                CategoriesList = null;
            }
            if (PendingCoc != null)
            {
                PendingCoc.Cleanup();
                PendingCoc = null;
            }
            if (ApprovedCoc != null)
            {
                ApprovedCoc.Cleanup();
                ApprovedCoc = null;
            }
            // Dropping the handler releases the subscriber that set it, so it is not kept alive by
            // this view model.
            ActionCommandMethod = null;
            // This command is nulled last, after the other members, but the order among these
            // steps has no effect on the result.
            _viewVOIDetailsCommand = null;
            // The base cleanup runs only after every member of this class has been released.
            base.Cleanup();
        }

        /// <summary>
        /// OnInitialised reads this once to compute VesselAge.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            // Each count and date property reads from and writes to the wrapped entity. With no
            // entity, the getter returns null and the setter does nothing.
            get => Entity != null ? Entity.VesselBuiltDate : null;
            set
            {
                if (Entity != null)
                {
                    // The entity is marked dirty only on a real change, but the change
                    // notification below is raised on every assignment while an entity is present.
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Feeds both the Due tile and the second JobDivision entry, each copied at initialisation;
        /// a later change updates neither.
        /// </summary>
        public int? DueCount
        {
            get => Entity != null ? Entity.DueCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueCount);
                }
            }
        }

        /// <summary>
        /// Feeds the Overdue tile and the first JobDivision entry, copied at initialisation.
        /// </summary>
        public int? OverdueCount
        {
            get => Entity != null ? Entity.OverdueCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OverdueCount);
                }
            }
        }

        public int? DefectRescheduledCount
        {
            get => Entity != null ? Entity.DefectRescheduledCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefectRescheduledCount, value))
                    {
                        Entity.DefectRescheduledCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefectRescheduledCount);
                }
            }
        }

        public int? OpenDefectCount
        {
            get => Entity != null ? Entity.OpenDefectCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpenDefectCount, value))
                    {
                        Entity.OpenDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OpenDefectCount);
                }
            }
        }

        public int? ClosedDefectCount
        {
            get => Entity != null ? Entity.ClosedDefectCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDefectCount, value))
                    {
                        Entity.ClosedDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClosedDefectCount);
                }
            }
        }

        public int? OffHireRequiredCount
        {
            get => Entity != null ? Entity.OffHireRequiredCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffHireRequiredCount, value))
                    {
                        Entity.OffHireRequiredCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHireRequiredCount);
                }
            }
        }

        /// <summary>
        /// Copied into the Order tile only at initialisation, with null shown as 0.
        /// </summary>
        public int? OrderCount
        {
            get => Entity != null ? Entity.OrderCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderCount, value))
                    {
                        Entity.OrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderCount);
                }
            }
        }

        public int? PendingCocCount
        {
            get => Entity != null ? Entity.PendingCocCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingCocCount, value))
                    {
                        Entity.PendingCocCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PendingCocCount);
                }
            }
        }
        
        public int? ApprovedCocCount
        {
            get => Entity != null ? Entity.ApprovedCocCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedCocCount, value))
                    {
                        Entity.ApprovedCocCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedCocCount);
                }
            }
        }

        public int? VoiRatingValue
        {
            get => Entity != null ? Entity.VoiRatingValue : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// Builds the dashboard tiles and groupings from the entity's counts. The Adds below throw
        /// if the keys already exist, so this must run only once per parameter dictionary.
        /// </summary>
        private void OnInitialised()
        {
            // Computed once here; later changes to VesselBuiltDate leave VesselAge as it is.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            // On the constructor path Paramters is always null here, so a new dictionary is made
            // before the three keys are added.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // All tiles share this one dictionary instance. Clearing it in Cleanup empties the
            // parameters of every tile at once.
            Paramters.Add("VesselId", VesselId);
            // The name is copied now, so renaming the vessel later leaves this entry unchanged.
            Paramters.Add("VesselName", VesselName);
            // The same three keys that each category tile's dictionary carries, so a click handler
            // can read them the same way from either kind of tile.
            Paramters.Add("IsVesselClickedKey", true);

            // Convert.ToInt32 turns a null count into 0, so a tile shows 0 when the service sent
            // no value.
            Order = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OrderCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.Order),
                Type = DefectManagerType.Order,
                ParametersData = Paramters
            };
            // Each tile's label comes from the description of its enum value, and its Type lets
            // the shared handler tell the tiles apart.
            Due = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DueCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.Due),
                Type = DefectManagerType.Due,
                ParametersData = Paramters
            };
            Overdue = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OverdueCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.Overdue),
                Type = DefectManagerType.Overdue,
                ParametersData = Paramters
            };
            OffHireRequired = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OffHireRequiredCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.OffHireRequired),
                Type = DefectManagerType.OffHireRequired,
                ParametersData = Paramters
            };
            OpenDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OpenDefectCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.OpenDefect),
                Type = DefectManagerType.OpenDefect,
                ParametersData = Paramters
            };
            ClosedDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ClosedDefectCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.ClosedDefect),
                Type = DefectManagerType.ClosedDefect,
                ParametersData = Paramters
            };
            DefectRescheduled = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DefectRescheduledCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.DefectRescheduled),
                Type = DefectManagerType.DefectRescheduled,
                ParametersData = Paramters
            };
            PendingCoc = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(PendingCocCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.PendingCoc),
                Type = DefectManagerType.PendingCoc,
                ParametersData = Paramters
            };
            ApprovedCoc = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ApprovedCocCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(DefectManagerType.ApprovedCoc),
                Type = DefectManagerType.ApprovedCoc,
                ParametersData = Paramters
            };
            // Categories are built only when the entity has details and no list exists yet. An
            // existing list is kept as it is.
            if (Entity.CategoryDetail != null && Entity.CategoryDetail.Any())
            {
                // An existing list is never rebuilt or merged, so new category rows on the entity
                // are ignored once the list exists.
                if (CategoriesList == null)
                {
                    // Each category receives VesselName for its own parameters. The handler is set
                    // in the initializer, after the category has built its tile, but that tile
                    // calls the category's wrapper, which reads the field at click time, so
                    // category clicks still reach this ActionMethod.
                    CategoriesList = new SpecialisedObservableCollection<DefectCategoryViewModel>(NavigationContext, Entity.CategoryDetail.Select(x => new DefectCategoryViewModel(x, NavigationContext, VesselName) { ActionCommandMethod = ActionMethod }).ToList());
                }
            }
            // With no system-area rows, SystemAreaList stays null, which makes IsSystemAreaVisible
            // true below.
            if (Entity.SystemAreaDetail != null && Entity.SystemAreaDetail.Any())
            {
                // Groups the flat system-area rows by group id. For example, rows with group ids
                // 3, 3 and 5 give two groups: one for group 3 with two rows, and one for group 5
                // with one row.
                var query = Entity.SystemAreaDetail.GroupBy(x => x.SystemAreaGroupId);
                // Each group's short code and name come from its first row, on the assumption that
                // all rows in a group share them.
                IEnumerable<DefectSystemArea> detail = query.Select(x => new DefectSystemArea()
                {
                    SystemAreaGroupId = x.Key,
                    SystemAreaGroupShortCode = x.FirstOrDefault().SystemAreaGroupShortCode,
                    SystemAreaGroup = x.FirstOrDefault().SystemAreaGroup,
                });

                // Both query and detail are deferred, so GroupBy is evaluated again each time the
                // Where runs for a header; with rows in groups 3, 3 and 5 the rows are grouped
                // three times, once for detail and once per header.
                if (SystemAreaList == null)
                {
                    // Each group header gets the rows of its own group, found again by matching
                    // the key in the grouping.
                    SystemAreaList =
                        new SpecialisedObservableCollection<DefectSystemAreaViewModel>(NavigationContext,
                            detail.Select(x => new DefectSystemAreaViewModel(x, NavigationContext,
                                query.Where(y => y.Key == x.SystemAreaGroupId).FirstOrDefault().ToList()
                                    .Cast<DefectSystemArea>()
                                    .ToList())
                                    { ActionCommandMethod = ActionMethod }).ToList());
                }
            }
            // True when there is no system-area list or every group has a Count of 0.
            IsSystemAreaVisible = SystemAreaList == null || SystemAreaList.All(x => x.Count == 0);
            // Starts the selection with a single entry whose Value is 1.
            SelectedSystemAreaList = new SpecialisedObservableCollection<DefectSystemAreaViewModel>() { new DefectSystemAreaViewModel() { Value = 1 } };

            // The order is overdue then due. IsJobDivisionVisible is true only when both counts
            // are null or 0.
            JobDivision = new List<int?>();
            JobDivision.Add(OverdueCount);
            JobDivision.Add(DueCount);
            // For example, an overdue count of null and a due count of 4 read as 0 and 4, so the
            // flag is false; 0 and null give true.
            IsJobDivisionVisible = JobDivision.All(x => x.GetValueOrDefault() == 0);
            // Holds a single entry with the value 1, the same as the system-area selection above.
            JobDivisionList = new List<int?>() { 1 };
        }

        /// <summary>
        /// Unlike the tile properties, this setter and the plain ones below raise a notice on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsJobDivisionVisible
        {
            get { return _isJobDivisionVisible; }
            set
            {
                _isJobDivisionVisible = value;
                RaisePropertyChanged(() => IsJobDivisionVisible);
            }
        }

        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// GetVesselMaster writes this after each lookup that completes, including null when no
        /// officer of that rank is found.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Assigning a new dictionary does not reach the tiles, which keep the instance they were
        /// given at initialisation.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        public List<int?> JobDivision
        {
            get { return _jobDivision; }
            set
            {
                _jobDivision = value;
                RaisePropertyChanged(() => JobDivision);
            }
        }

        public List<int?> JobDivisionList
        {
            get { return _jobDivisionList; }
            set
            {
                _jobDivisionList = value;
                RaisePropertyChanged(() => JobDivisionList);
            }
        }

        /// <summary>
        /// Built once in OnInitialised; each category in it forwards its clicks to this view
        /// model's ActionMethod.
        /// </summary>
        public SpecialisedObservableCollection<DefectCategoryViewModel> CategoriesList
        {
            get { return _categoriesList; }
            set
            {
                _categoriesList = value;
                RaisePropertyChanged(() => CategoriesList);
            }
        }

        public SpecialisedObservableCollection<DefectSystemAreaViewModel> SystemAreaList
        {
            get { return _systemAreaList; }
            set
            {
                _systemAreaList = value;
                RaisePropertyChanged(() => SystemAreaList);
            }
        }

        /// <summary>
        /// Initialisation replaces it with a new collection holding one entry whose Value is 1.
        /// </summary>
        public SpecialisedObservableCollection<DefectSystemAreaViewModel> SelectedSystemAreaList
        {
            get { return _selectedSystemAreaList; }
            set
            {
                _selectedSystemAreaList = value;
                RaisePropertyChanged(() => SelectedSystemAreaList);
            }
        }

        public bool IsSystemAreaVisible
        {
            get { return _isSystemAreaVisible; }
            set
            {
                _isSystemAreaVisible = value;
                RaisePropertyChanged(() => IsSystemAreaVisible);
            }
        }

        /// <summary>
        /// GetVesselMaster and ViewVOIDetails read this at call time, while Paramters["VesselId"]
        /// keeps the value from initialisation.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Passed to each category view model as it is created, and copied into Paramters at
        /// initialisation.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// The tile properties use Set, so a notice is raised only when a different tile instance,
        /// or null, is assigned.
        /// </summary>
        private LandingPageDetails _approvedCoc;
        public LandingPageDetails ApprovedCoc
        {
            get { return _approvedCoc; }
            set { Set(() => ApprovedCoc, ref _approvedCoc, value); }
        }

        private LandingPageDetails _closedDefect;
        public LandingPageDetails ClosedDefect
        {
            get { return _closedDefect; }
            set { Set(() => ClosedDefect, ref _closedDefect, value); }
        }

        private LandingPageDetails _defectRescheduled;
        public LandingPageDetails DefectRescheduled
        {
            get { return _defectRescheduled; }
            set { Set(() => DefectRescheduled, ref _defectRescheduled, value); }
        }

        private LandingPageDetails _due;
        public LandingPageDetails Due
        {
            get { return _due; }
            set { Set(() => Due, ref _due, value); }
        }

        private LandingPageDetails _offHireRequired;
        public LandingPageDetails OffHireRequired
        {
            get { return _offHireRequired; }
            set { Set(() => OffHireRequired, ref _offHireRequired, value); }
        }

        private LandingPageDetails _openDefect;
        public LandingPageDetails OpenDefect
        {
            get { return _openDefect; }
            set { Set(() => OpenDefect, ref _openDefect, value); }
        }

        private LandingPageDetails _order;
        public LandingPageDetails Order
        {
            get { return _order; }
            set { Set(() => Order, ref _order, value); }
        }

        private LandingPageDetails _overdue;
        public LandingPageDetails Overdue
        {
            get { return _overdue; }
            set { Set(() => Overdue, ref _overdue, value); }
        }

        private LandingPageDetails _pendingCoc;
        public LandingPageDetails PendingCoc
        {
            get { return _pendingCoc; }
            set { Set(() => PendingCoc, ref _pendingCoc, value); }
        }

        /// <summary>
        /// Whether the row is the checked one of the dashboard.
        /// </summary>
        public bool IsChecked
        {
            // Unlike the IsChecked of the additional-job view model, a change here sends no
            // message; only the property change notice is raised.
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }
    }
}
