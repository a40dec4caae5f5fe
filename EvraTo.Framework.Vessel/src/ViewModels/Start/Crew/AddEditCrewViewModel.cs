/*
 * View model for a screen that adds or edits one crew record. RefreshAsync reads a parameter
 * dictionary and loads the nationality and department lists in parallel. It then either wraps the
 * passed crew record for editing and selects its matching country, department and rank, or starts
 * from an empty record. The selection setters copy identifiers and descriptions into
 * CrewServiceDetails and call RaiseCommandChanges, so SaveCommand re-checks whether saving is
 * allowed. Choosing a department builds a new rank lookup scoped to that department. Cleanup
 * releases the nested view models and lists.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class AddEditCrewViewModel : BaseNavigationViewModel
    {
        #region Private variables

        /// <summary>
        /// Set from the "VesselId" entry of the refresh parameter, or an empty string when that key
        /// is absent.
        /// </summary>
        private string _vesselId;
        private CrewServiceDetailResponseViewModel _crewServiceDetails;
        private List<string> _genderList;
        private List<MarineLookup> _nationalityList;
        private MarineLookup _selectedCountry;
        private List<Lookup> _departmentList;
        /// <summary>
        /// False once a department is selected and true when the department is cleared, so ranks
        /// can only be picked within a department.
        /// </summary>
        private bool _isRankLookupReadOnly;
        private RankLookupControlViewModel _rankLookup;
        private BaseScrollItem<SearchCrewRankResponse> _selectedRank;
        private Lookup _selectedDepartment;

        #endregion

        #region Public properties

        public CrewServiceDetailResponseViewModel CrewServiceDetails
        {
            get => _crewServiceDetails;
            set => Set(() => CrewServiceDetails, ref _crewServiceDetails, value);
        }

        public List<string> GenderList
        {
            get => _genderList;
            set => Set(() => GenderList, ref _genderList, value);
        }

        public List<MarineLookup> NationalityList
        {
            get => _nationalityList;
            set => Set(() => NationalityList, ref _nationalityList, value);
        }

        public MarineLookup SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // country again neither rewrites NatId nor re-queries the commands.
                if (Set(() => SelectedCountry, ref _selectedCountry, value))
                {
                    // A null country leaves the NatId already stored in the details unchanged.
                    if (SelectedCountry != null && CrewServiceDetails != null)
                    {
                        CrewServiceDetails.NatId = SelectedCountry.Identifier;
                    }

                    RaiseCommandChanges();
                }
            }
        }

        public List<Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }

        public bool IsRankLookupReadOnly
        {
            get => _isRankLookupReadOnly;
            set => Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
        }

        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }

        public BaseScrollItem<SearchCrewRankResponse> SelectedRank
        {
            get => _selectedRank;
            set
            {
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    // Setting null, as the department setter does, clears only the selected item;
                    // the RankDescription and RnkId already copied into the details stay.
                    if (SelectedRank != null && SelectedRank.Entity != null)
                    {
                        CrewServiceDetails.RankDescription = SelectedRank.Entity.RankDescription;
                        CrewServiceDetails.RnkId = SelectedRank.Entity.RankId;
                    }

                    RaiseCommandChanges();
                }
            }
        }

        public Lookup SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        IsRankLookupReadOnly = false;
                        // A fresh rank lookup is built on every department change. Its callback
                        // copies the chosen rank into the same two detail fields that the
                        // SelectedRank setter writes.
                        RankLookup = new RankLookupControlViewModel(NavigationContext,
                        (SelectedValue) =>
                        {
                            CrewServiceDetails.RankDescription = SelectedValue.Entity.RankDescription;
                            CrewServiceDetails.RnkId = SelectedValue.Entity.RankId;
                        });
                        // Scopes the new lookup to the chosen department; its Identifier is also
                        // stored as DepId below.
                        RankLookup.DepartmentId = SelectedDepartment.Identifier;
                        // Drops the rank item selected under the previous department; the setter
                        // keeps the rank fields already in the details.
                        SelectedRank = null;

                        if (CrewServiceDetails != null)
                        {
                            CrewServiceDetails.DepId = SelectedDepartment.Identifier;
                            CrewServiceDetails.DepartmentName = SelectedDepartment.Description;
                        }
                    }
                    else if (SelectedDepartment == null)
                    {
                        // The existing RankLookup instance is kept but made read-only until a
                        // department is chosen again.
                        IsRankLookupReadOnly = true;
                        SelectedRank = null;
                    }
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Command

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access; CanSaveCrewSignOn decides whether it can run, and
        /// RaiseCommandChanges asks it to re-check.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveCrewSignOn, CanSaveCrewSignOn));

        #endregion

        /// <summary>
        /// Outside design mode nothing is filled in here: the gender list comes from Initialise and
        /// the lookups and details come from RefreshAsync. The block below only supplies sample
        /// data for the designer.
        /// </summary>
        public AddEditCrewViewModel() : base("Add Crew", "Add Crew", null)
        {
            if (IsInDesignMode)
            {
                GenderList = new List<string>();
                GenderList.Add("Male");
                GenderList.Add("Female");
                CrewServiceDetails = new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse()
                {
                    PcnNumber = "6711XSG00140",
                    FirstName = "ALEX",
                    Surname = "SAMPLE",
                    MiddleName = "Jhon",
                    DepartmentName = "Deck",
                    DepartmentShortCode = "Deck",
                    RankShortCode = "Cook",
                    StartDate = System.DateTime.Now,
                    Gender = "Male",
                    NatId = "IND",
                    EndDate = System.DateTime.Now.AddMonths(15),
                    SeamanNumber = "Seaman",
                    DateOfBirth = new System.DateTime(1985, 06, 15)
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                NationalityList = new List<MarineLookup>
                {
                    new MarineLookup
                    {
                        Description = "India",
                        Identifier = "IND"
                    }
                };
                SelectedCountry = NationalityList.FirstOrDefault();

                DepartmentList = new List<Lookup>
               {
                   new Lookup
                   {
                       Description = "Deck",
                       Identifier = "Deck"
                   }
               };

                // Goes through the setter, so a RankLookup is built with the design navigation
                // context before the sample rank is assigned.
                SelectedDepartment = DepartmentList.FirstOrDefault();
                SelectedRank = new BaseScrollItem<SearchCrewRankResponse>()
                {
                    Entity = new SearchCrewRankResponse()
                    {
                        RankDescription = "1st Asst. Engineer"
                    }
                };
            }
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally. A cancelled load is swallowed and
        /// leaves the result empty, while other exceptions still propagate after the busy state is
        /// removed. The list is replaced only by a non-empty result, so a cancelled, null or empty
        /// response keeps the previous list.
        /// </summary>
        private async Task GetNationalityList(CancellationToken token)
        {
            var result = new List<MarineLookup>();

            AddIsBusy();

            try
            {
                result = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                NationalityList = result;
            }
        }

        private async Task GetDepartmentList(CancellationToken token)
        {
            var result = new List<Lookup>();

            AddIsBusy();

            try
            {
                // Requests only departments flagged for marine use, with service filtering turned
                // off. Cancellation, busy state and the empty-result rule work as in
                // GetNationalityList.
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter
                {
                    IsUsedInMarine = true
                }, serviceFiltering: false, token: token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                DepartmentList = result;
            }
        }

        /// <summary>
        /// Save is allowed only when a details object exists and reports changes through IsDirty.
        /// </summary>
        private bool CanSaveCrewSignOn()
        {
            return CrewServiceDetails != null && CrewServiceDetails.IsDirty; 
        }

        private void SaveCrewSignOn()
        {

        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; is ignored, so the screen
        /// keeps its current state.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var refreshParameter = parameter as Dictionary<string, object>;

            if (refreshParameter != null)
            {
                _vesselId = refreshParameter.ContainsKey("VesselId") ? refreshParameter["VesselId"] as string : string.Empty;
                // When present, the "IsEditMode" value must be a boxed bool, because it is unboxed
                // directly.
                bool isEditMode = refreshParameter.ContainsKey("IsEditMode") ? (bool)refreshParameter["IsEditMode"] : false;
                CrewServiceDetailResponse selectedCrew = refreshParameter.ContainsKey("CrewDetails") ? refreshParameter["CrewDetails"] as CrewServiceDetailResponse : null;

                // The token is replaced before the loads start, and both loads share the new one.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                // Both lists must finish loading before any selection is made, because the edit
                // branch matches the record against them.
                await Task.WhenAll(GetNationalityList(token), GetDepartmentList(token));

                // Edit mode needs both the flag and a record; if either is missing, the screen
                // falls back to add mode.
                if (isEditMode && selectedCrew != null)
                {
                    Title = "Edit Crew";
                    CrewServiceDetails = new CrewServiceDetailResponseViewModel(selectedCrew, NavigationContext, true);

                    // Matched by Identifier. With no match, SelectedCountry keeps whatever value
                    // it had before.
                    if (NationalityList != null && NationalityList.Any(x => x.Identifier == selectedCrew.NatId))
                    {
                        SelectedCountry = NationalityList.FirstOrDefault(x => x.Identifier == selectedCrew.NatId);
                    }

                    if (DepartmentList != null && DepartmentList.Any(x => x.Identifier == selectedCrew.DepId))
                    {
                        // Selecting the department builds RankLookup and clears SelectedRank, so
                        // this step must come before the rank is restored.
                        SelectedDepartment = DepartmentList.FirstOrDefault(x => x.Identifier == selectedCrew.DepId);
                    }

                    // RankLookup is non-null only after some department has been selected in this
                    // or an earlier refresh. The rank item is built from the record's own fields,
                    // and the setter writes the same RankDescription and RnkId back into the
                    // details.
                    if (RankLookup != null)
                    {
                        SelectedRank = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                        {
                            RankDescription = selectedCrew.RankDescription,
                            RankShortCode = selectedCrew.RankShortCode,
                            RankId = selectedCrew.RnkId
                        });
                    }
                }
                else
                {
                    // Add mode starts from an empty details object. The previous selections are
                    // cleared so they match it.
                    CrewServiceDetails = new CrewServiceDetailResponseViewModel(NavigationContext, true);
                    // A null country leaves the new details untouched, and a null department makes
                    // the rank lookup read-only and clears the selected rank.
                    SelectedCountry = null;
                    SelectedDepartment = null;
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it does not exist yet; its CanExecute is
            // re-queried before the base handling runs.
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The gender options are a fixed pair rather than a list loaded from a service.
        /// </summary>
        protected override void Initialise()
        {
            GenderList = new List<string>();
            GenderList.Add("Male");
            GenderList.Add("Female");
        }

        /// <summary>
        /// Writes the backing fields directly, so no property-change notifications or command
        /// re-checks fire during teardown. Nested view models get their own Cleanup before being
        /// dropped, and base.Cleanup runs last. A later read of SaveCommand would create a new
        /// command.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewServiceDetails != null)
            {
                _crewServiceDetails.Cleanup();
                _crewServiceDetails = null;
            }

            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }

            if (_nationalityList != null)
            {
                _nationalityList.Clear();
                _nationalityList = null;
            }

            if (_selectedCountry != null)
            {
                _selectedCountry = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_selectedRank != null)
            {
                _selectedRank.Cleanup();
                _selectedRank = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
