/*
 * Backs a closeable "CREATE NEW" tab that either searches a vessel's crew history for a person or
 * collects details for a new crew sign-on. On the search panel, name, PCN and birth-date filters
 * go to the history service together with the vessel id captured in Refresh, and the results fill
 * PotentialMatches. A messenger notification then keeps only one match checkable at a time. Add
 * switches to the entry panel, loads the nationality and department lists, creates one blank crew
 * row and registers field validations; each entry property then mirrors its value into that row.
 * Most changes run RaiseCommandChanges, which refreshes command availability and reports this view
 * model to the owner's callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Model.Crew;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;


namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Three booleans (AddCrewVisibility, HistoricalCrewVisibility and PotentialMatchesVisibility)
    /// choose which panel is shown. The blank CrewMember row created on Add is the record that the
    /// entry fields write into.
    /// </summary>
    public class SignOnCreateNewViewModel : TabItemViewModel
    {
        /// <summary>
        /// Owner callback passed to the constructor; RaiseCommandChanges invokes it with this
        /// instance after each tracked change, and Cleanup drops it.
        /// </summary>
        private Action<SignOnCreateNewViewModel> OnChanged;
        /// <summary>
        /// Stays true until the first history search that has a vessel id finishes, whatever the
        /// outcome; CanAddCrew returns it when there are no matches yet or when a match is checked.
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// Vessel id taken from the Refresh parameter; while it is null or blank,
        /// SearchCrewHistoryDetails builds no request and the search does nothing.
        /// </summary>
        private string _vesselId = null;

        private bool _isTabEnabled = true;
        public bool IsTabEnabled { get { return _isTabEnabled; } set { Set(() => IsTabEnabled, ref _isTabEnabled, value); } }

        /// <summary>
        /// Subscribes to messages sent under the "CrewSelectionChanged" token, so
        /// GridSelectionChange sees each check or uncheck in the match grid; Cleanup removes this
        /// registration. The tab opens on the history search panel, with the entry and match panels
        /// hidden.
        /// </summary>
        public SignOnCreateNewViewModel(INavigationContext context, Action<SignOnCreateNewViewModel> onChanged) : base(context, "CREATE NEW", isCloseable: true, isRingEnabled: false)
        {
            Messenger.Default.Register<CrewServiceDetailResponseViewModel>(this, "CrewSelectionChanged", GridSelectionChange);
            OnChanged = onChanged;
            AddCrewVisibility = false;
            PotentialMatchesVisibility = false;
            HistoricalCrewVisibility = true;
        }

        /// <summary>
        /// Parameterless constructor for the designer; sample values are filled only in design
        /// mode, and all three panels are made visible so each can be laid out.
        /// </summary>
        public SignOnCreateNewViewModel() : base(NavigationContext.DesignContext(), "CREATE NEW", false)
        {
            if (IsInDesignMode)
            {
                SearchFirstName = "John ";
                SearchLastName = "SAMPLE";
                PotentialMatches = new CrewOfficeList(NavigationContext.DesignContext());
                PotentialMatches.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse { PcnNumber = "4121NOVZ0755" }, NavigationContext.DesignContext()));

                LastName = "Doe";
                FirstName = "Jane";
                MiddleName = "Alex";
                GenderList = new List<string>();
                GenderList.Add("Male");
                SelectedGender = GenderList.FirstOrDefault();
                DateOfBirth = DateTime.Today.AddYears(-20);
                DepartmentList = new List<Lookup>();
                DepartmentList.Add(new Lookup { Description = "Medical" });
                SelectedDepartment = DepartmentList.FirstOrDefault();
                PcnNumber = "PCNS46578";
                SeamanNumber = "SEA465496";
                DateOfSignOn = DateTime.Today;
                DateOfSignOff = DateTime.Today.AddYears(2);
                SearchPcnNumber = "PCNS46578";
                PotentialMatchesVisibility = true;
                AddCrewVisibility = true;
                HistoricalCrewVisibility = true;
            }
        }

        /// <summary>
        /// Keeps the match grid to a single checked row. Example: with matches A, B and C, checking
        /// B disables the checkboxes of A and C, and unchecking B enables all three again. Rows
        /// that share the checked row's CrewId keep their current state. AddCrewCommand is
        /// refreshed here because CanAddCrew depends on whether any match is checked, and
        /// RaiseCommandChanges does not refresh that command.
        /// </summary>
        private void GridSelectionChange(CrewServiceDetailResponseViewModel selectedrecord)
        {
            if (AddCrewCommand != null)
                AddCrewCommand.RaiseCanExecuteChanged();
            // There is nothing to adjust when no search has filled the list or the list came back
            // empty; a null record also leaves the checkboxes as they are.
            if (PotentialMatches != null && PotentialMatches.Any())
            {
                if (selectedrecord != null)
                {
                    if (selectedrecord.IsChecked == true)
                    {
                        PotentialMatches.Where(x => x.CrewId != selectedrecord.CrewId).ToList().ForEach(x => x.IsCheckBoxEnable = false);
                    }
                    else
                    {
                        PotentialMatches.ToList().ForEach(x => x.IsCheckBoxEnable = true);
                    }
                }
            }

            RaiseCommandChanges();
        }

        #region CreateNewCrew

        private bool _addCrewVisibility;
        public bool AddCrewVisibility
        {
            get
            {
                return _addCrewVisibility;
            }
            set
            {
                Set(() => AddCrewVisibility, ref _addCrewVisibility, value);
            }
        }

        private bool _historicalCrewVisibility;
        public bool HistoricalCrewVisibility
        {
            get
            {
                return _historicalCrewVisibility;
            }
            set
            {
                Set(() => HistoricalCrewVisibility, ref _historicalCrewVisibility, value);
            }
        }

        private bool _potentialMatchesVisibility;
        public bool PotentialMatchesVisibility
        {
            get
            {
                return _potentialMatchesVisibility;
            }
            set
            {
                Set(() => PotentialMatchesVisibility, ref _potentialMatchesVisibility, value);
            }
        }

        private RelayCommand _historicalSearchCommand;
        public RelayCommand HistoricalSearchCommand
        {
            get
            {
                // Created on first read and reused afterwards; it returns from the entry panel to
                // the search panel.
                return _historicalSearchCommand ?? (_historicalSearchCommand = new RelayCommand(() =>
                {
                    BackToHistorySearch();
                }));
            }
        }

        /// <summary>
        /// The fields are cleared while CrewMember still exists, so the name and number setters
        /// write null into its row before the row is released. The rules added by
        /// CreateValidationForAddNewCrew are then removed, and the next Add registers them again.
        /// </summary>
        private void BackToHistorySearch()
        {
            AddCrewVisibility = false;
            HistoricalCrewVisibility = true;
            PotentialMatchesVisibility = false;
            ClearNewCrewData();
            RemoveNewCrewValidations();
        }

        /// <summary>
        /// Each property is reset only when it holds a value, so its setter (and with it
        /// RaiseCommandChanges) runs only for real changes. Setting DateOfBirth to null does not
        /// reach the crew row, because its setter ignores null values. Clearing SelectedDepartment
        /// also makes the rank lookup read-only and resets SelectedRank through that setter.
        /// </summary>
        private void ClearNewCrewData()
        {
            if (!string.IsNullOrWhiteSpace(FirstName))
            {
                FirstName = string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(LastName))
            {
                LastName = string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(MiddleName))
            {
                MiddleName = string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(PcnNumber))
            {
                PcnNumber = string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(SeamanNumber))
            {
                SeamanNumber = string.Empty;
            }
            if (DateOfSignOn != null)
            {
                DateOfSignOn = null;
            }
            if (DateOfSignOff != null)
            {
                DateOfSignOff = null;
            }
            if (DateOfBirth != null)
            {
                DateOfBirth = null;
            }
            // The lists are emptied and then released; the next Add fetches nationalities and
            // departments again, and InitialiseNewCrewData rebuilds the gender list.
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }
            if (GenderList != null)
            {
                GenderList.Clear();
                GenderList = null;
            }
            if (SelectedGender != null)
            {
                SelectedGender = null;
            }
            if (SelectedCountry != null)
            {
                SelectedCountry = null;
            }
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            // The crew row goes last, after every setter above has written into it.
            if (CrewMember != null)
            {
                CrewMember.Clear();
                CrewMember = null;
            }
        }

        /// <summary>
        /// Unregisters each of the rules that CreateValidationForAddNewCrew adds, one per field.
        /// </summary>
        private void RemoveNewCrewValidations()
        {
            RemovePropertyValidation(() => FirstName);
            RemovePropertyValidation(() => LastName);
            RemovePropertyValidation(() => SelectedGender);
            RemovePropertyValidation(() => SelectedCountry);
            RemovePropertyValidation(() => SelectedDepartment);
            RemovePropertyValidation(() => SelectedRank);
            RemovePropertyValidation(() => DateOfBirth);
            RemovePropertyValidation(() => DateOfSignOn);
            RemovePropertyValidation(() => DateOfSignOff);
        }
        #endregion CreateNewCrew

        #region Select

        /// <summary>
        /// Departments loaded by GetDepartmentList during a search or an Add; null until the first
        /// non-empty result arrives.
        /// </summary>
        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }
        /// <summary>
        /// Filled by GetNationalityList only when the service returns at least one entry.
        /// </summary>
        private List<MarineLookup> _nationalityList;
        public List<MarineLookup> NationalityList
        {
            get
            {
                return _nationalityList;
            }
            set
            {
                Set(() => NationalityList, ref _nationalityList, value);
            }
        }

        private List<string> _genderList;
        public List<string> GenderList
        {
            get
            {
                return _genderList;
            }
            set
            {
                Set(() => GenderList, ref _genderList, value);
            }
        }

        /// <summary>
        /// Holds the single new crew row created by InitialiseNewCrewData; the entry setters reach
        /// it through FirstOrDefault and write into it.
        /// </summary>
        private SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> _crewMember;
        public SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> CrewMember
        {
            get
            {
                return _crewMember;
            }
            set
            {
                Set(() => CrewMember, ref _crewMember, value);
            }
        }

        private string _lastName;
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                // Only on a real change is the value copied to the row: trimmed, with blank or
                // whitespace-only text stored as null. Example: "  Doe " stores "Doe" as Surname,
                // while LastName keeps the untrimmed text.
                if (Set(() => LastName, ref _lastName, value))
                {
                    if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(LastName))
                        {
                            CrewMember.FirstOrDefault().Surname = LastName.Trim();
                        }
                        else
                        {
                            CrewMember.FirstOrDefault().Surname = null;
                        }
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private string _firstName;
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                // Same trim-or-null rule as LastName, writing to the row's FirstName.
                if (Set(() => FirstName, ref _firstName, value))
                {
                    if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FirstName))
                        {
                            CrewMember.FirstOrDefault().FirstName = FirstName.Trim();
                        }
                        else
                        {
                            CrewMember.FirstOrDefault().FirstName = null;
                        }
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private string _middleName;
        public string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                // Same trim-or-null rule, writing to the row's MiddleName.
                if (Set(() => MiddleName, ref _middleName, value))
                {
                    if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(MiddleName))
                        {
                            CrewMember.FirstOrDefault().MiddleName = MiddleName.Trim();
                        }
                        else
                        {
                            CrewMember.FirstOrDefault().MiddleName = null;
                        }
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _dateOfBirth;
        public DateTime? DateOfBirth
        {
            get
            {
                return _dateOfBirth;
            }
            set
            {
                // Unlike the other entry fields, a change to null is neither copied to the row nor
                // followed by RaiseCommandChanges; only non-null birth dates pass through.
                if (Set(() => DateOfBirth, ref _dateOfBirth, value) && DateOfBirth != null)
                {
                    if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                    {
                        CrewMember.FirstOrDefault().DateOfBirth = DateOfBirth;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private string _selectedGender;
        public string SelectedGender
        {
            get
            {
                return _selectedGender;
            }
            set
            {
                // The gender text is copied to the row exactly as chosen, including null.
                if (Set(() => SelectedGender, ref _selectedGender, value))
                {
                    if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                    {
                        CrewMember.FirstOrDefault().Gender = SelectedGender;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private Lookup _selectedCountry;
        public Lookup SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                // A non-null country writes its Identifier into the row's NatId without checking
                // CrewMember, so this expects InitialiseNewCrewData to have run already. Clearing
                // the country leaves the previous NatId on the row.
                if (Set(() => SelectedCountry, ref _selectedCountry, value))
                {
                    if (SelectedCountry != null)
                    {
                        CrewMember.FirstOrDefault().NatId = SelectedCountry.Identifier;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Bound to the rank lookup's read-only state; SelectedDepartment sets it to false when a
        /// department is chosen and to true when the department is cleared.
        /// </summary>
        private bool _isRankLookupReadOnly;
        public bool IsRankLookupReadOnly
        {
            get
            {
                return _isRankLookupReadOnly;
            }
            set
            {
                Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
            }
        }

        private BaseScrollItem<SearchCrewRankResponse> _selectedRank;
        public BaseScrollItem<SearchCrewRankResponse> SelectedRank
        {
            get
            {
                return _selectedRank;
            }
            set
            {
                // Copies the rank's description and id into the row when an entity is present,
                // again expecting CrewMember to hold a row. A null rank leaves the row's rank
                // values in place.
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    if (SelectedRank != null && SelectedRank.Entity != null)
                    {
                        CrewMember.FirstOrDefault().RankDescription = SelectedRank.Entity.RankDescription;
                        CrewMember.FirstOrDefault().RnkId = SelectedRank.Entity.RankId;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        #region Department
        private Lookup _selectedDepartment;
        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // Choosing a department builds a new rank lookup with DepartmentId set to that
                // department's identifier. Its callback writes a picked rank straight into the
                // row. SelectedRank is reset so a rank from the previous department does not stay
                // selected. Clearing the department makes the lookup read-only and also resets the
                // rank.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        IsRankLookupReadOnly = false;
                        RankLookup = new RankLookupControlViewModel(NavigationContext, (SelectedValue) =>
                        {
                            CrewMember.FirstOrDefault().RankDescription = SelectedValue.Entity.RankDescription;
                            CrewMember.FirstOrDefault().RnkId = SelectedValue.Entity.RankId;
                        });
                        RankLookup.DepartmentId = SelectedDepartment.Identifier;
                        SelectedRank = null;
                        // The department id and name reach the row only if the row exists, whereas
                        // the rank writes in the lookup callback above do not check for it.
                        if (CrewMember != null && CrewMember.FirstOrDefault() != null)
                        {
                            CrewMember.FirstOrDefault().DepId = SelectedDepartment.Identifier;
                            CrewMember.FirstOrDefault().DepartmentName = SelectedDepartment.Description;
                        }
                    }
                    else if (SelectedDepartment == null)
                    {
                        IsRankLookupReadOnly = true;
                        SelectedRank = null;
                    }
                    RaiseCommandChanges();
                }

            }
        }
        #endregion Department

        /// <summary>
        /// Replaced each time a department is selected, so bindings must follow this property
        /// rather than keep the old instance.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        private string _pcnNumber;
        public string PcnNumber
        {
            get
            {
                return _pcnNumber;
            }
            set
            {
                // Same trim-or-null rule as the name fields, with an extra Any check before the
                // first row is read.
                if (Set(() => PcnNumber, ref _pcnNumber, value))
                {
                    if (CrewMember != null && CrewMember.Any() && CrewMember.FirstOrDefault() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(PcnNumber))
                        {
                            CrewMember.FirstOrDefault().PcnNumber = PcnNumber.Trim();
                        }
                        else
                        {
                            CrewMember.FirstOrDefault().PcnNumber = null;
                        }
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private string _seamanNumber;
        public string SeamanNumber
        {
            get
            {
                return _seamanNumber;
            }
            set
            {
                if (Set(() => SeamanNumber, ref _seamanNumber, value))
                {
                    if (CrewMember != null && CrewMember.Any() && CrewMember.FirstOrDefault() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SeamanNumber))
                        {
                            CrewMember.FirstOrDefault().SeamanNumber = SeamanNumber.Trim();
                        }
                        else
                        {
                            CrewMember.FirstOrDefault().SeamanNumber = null;
                        }
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _dateOfSignOn;
        public DateTime? DateOfSignOn
        {
            get
            {
                return _dateOfSignOn;
            }
            set
            {
                // Stored as the row's StartDate. Unlike DateOfBirth, null is copied too, so
                // clearing the field also clears the row's date.
                if (Set(() => DateOfSignOn, ref _dateOfSignOn, value))
                {
                    if (CrewMember != null && CrewMember.Any() && CrewMember.FirstOrDefault() != null)
                    {
                        CrewMember.FirstOrDefault().StartDate = DateOfSignOn;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _dateOfSignOff;
        public DateTime? DateOfSignOff
        {
            get
            {
                return _dateOfSignOff;
            }
            set
            {
                // Mirrored into the row's EndDate, with the same null handling as DateOfSignOn.
                if (Set(() => DateOfSignOff, ref _dateOfSignOff, value))
                {
                    if (CrewMember != null && CrewMember.Any() && CrewMember.FirstOrDefault() != null)
                    {
                        CrewMember.FirstOrDefault().EndDate = DateOfSignOff;
                    }
                    RaiseCommandChanges();
                }
            }
        }
        #endregion Select      

        private RelayCommand _addCrewCommand;
        public RelayCommand AddCrewCommand
        {
            get
            {
                // Runs AddCrew. Availability comes from CanAddCrew and is refreshed from
                // GridSelectionChange, not from RaiseCommandChanges.
                return _addCrewCommand ?? (_addCrewCommand = new RelayCommand(() =>
                {
                    AddCrew();
                }
                , () => CanAddCrew()
                ));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled only when CanSearchCrewHistory finds both name filters filled.
                return _searchCommand ?? (_searchCommand = new RelayCommand(() =>
                {
                    SearchCrewHistory();
                }
                , () => CanSearchCrewHistory()
                ));
            }
        }

        #region SearchFilter
        private string _searchLastName;
        public string SearchLastName
        {
            get
            {
                return _searchLastName;
            }
            set
            {
                // The name filters call RaiseCommandChanges, so Search and Clear enable and
                // disable while the user types.
                if (Set(() => SearchLastName, ref _searchLastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchFirstName;
        public string SearchFirstName
        {
            get
            {
                return _searchFirstName;
            }
            set
            {
                if (Set(() => SearchFirstName, ref _searchFirstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchPcnNumber;
        public string SearchPcnNumber
        {
            get
            {
                return _searchPcnNumber;
            }
            set
            {
                // Changing the PCN filter does not call RaiseCommandChanges, so Clear's
                // availability is re-evaluated only on another tracked change; SearchDateOfBirth
                // behaves the same way.
                Set(() => SearchPcnNumber, ref _searchPcnNumber, value);
            }
        }

        private DateTime? _searchDateOfBirth;
        public DateTime? SearchDateOfBirth
        {
            get
            {
                return _searchDateOfBirth;
            }
            set
            {
                Set(() => SearchDateOfBirth, ref _searchDateOfBirth, value);
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(() =>
                {
                    ClearCrewSearch();
                }
                    , () => CanClearCrewSearch()
                    ));
            }
        }
        #endregion SearchFilter

        private bool CanClearCrewSearch()
        {
            // True when any of the three text filters is non-empty or a birth date is set.
            // Example: a birth date alone gives true, while three empty texts and no date give
            // false. Unlike the search check, whitespace-only text counts as content here.
            return !(string.IsNullOrEmpty(SearchLastName) && string.IsNullOrEmpty(SearchFirstName) && string.IsNullOrEmpty(SearchPcnNumber)) || SearchDateOfBirth != null;
        }

        /// <summary>
        /// Resets only the filters that hold a value; the name setters refresh command state as
        /// they change.
        /// </summary>
        private void ClearCrewSearch()
        {
            if (!string.IsNullOrEmpty(SearchLastName))
            {
                SearchLastName = string.Empty;
            }
            if (!string.IsNullOrEmpty(SearchFirstName))
            {
                SearchFirstName = string.Empty;
            }
            if (!string.IsNullOrEmpty(SearchPcnNumber))
            {
                SearchPcnNumber = string.Empty;
            }
            if (SearchDateOfBirth != null)
            {
                SearchDateOfBirth = null;
            }
        }

        /// <summary>
        /// Each rule returns an empty string for a valid value and a message otherwise. The two
        /// date rules check against each other: when sign-on is one day after sign-off, both fields
        /// report an error, while equal dates pass. A missing date reports only its own blank
        /// message.
        /// </summary>
        private void CreateValidationForAddNewCrew()
        {
            AddPropertyValidation(() => FirstName, () => (string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty));
            AddPropertyValidation(() => LastName, () => (string.IsNullOrWhiteSpace(LastName) ? "Last name cannot be blank." : string.Empty));
            AddPropertyValidation(() => SelectedGender, () => (string.IsNullOrWhiteSpace(SelectedGender) ? "Gender cannot be empty." : string.Empty));
            AddPropertyValidation(() => SelectedCountry, () => (SelectedCountry == null ? "Nationality cannot be blank." : string.Empty));
            AddPropertyValidation(() => SelectedDepartment, () => (SelectedDepartment == null ? "Department cannot be blank." : string.Empty));
            AddPropertyValidation(() => SelectedRank, () => (SelectedRank == null ? "Rank cannot be blank." : string.Empty));
            AddPropertyValidation(() => DateOfBirth, () => (DateOfBirth == null ? "Date of birth cannot be blank." : string.Empty));
            AddPropertyValidation(() => DateOfSignOn, () =>
            {
                var errorMessage = string.Empty;
                if (DateOfSignOn == null)
                {
                    errorMessage = "Sign on date cannot be blank.";
                }
                else if (DateOfSignOff != null && DateOfSignOn > DateOfSignOff)
                {
                    return "Sign on date cannot be greater than the sign off date.";
                }
                return errorMessage;
            });
            AddPropertyValidation(() => DateOfSignOff, () =>
            {
                var errorMessage = string.Empty;
                if (DateOfSignOff == null)
                {
                    errorMessage = "Sign off date cannot be blank.";
                }
                else if (DateOfSignOn != null && DateOfSignOff < DateOfSignOn)
                {
                    return "Sign off date cannot be lesser than the sign on date.";
                }
                return errorMessage;
            });
        }

        /// <summary>
        /// Refreshes Search and Clear availability, then notifies the owner through OnChanged;
        /// AddCrewCommand is refreshed separately.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            if (ClearCommand != null)
                ClearCommand.RaiseCanExecuteChanged();
            if (OnChanged != null)
                OnChanged(this);
        }

        private bool CanSearchCrewHistory()
        {
            // Both first and last name must contain non-whitespace text; PCN and birth date are
            // optional extras. Example: "John " and "SAMPLE" qualify, while "   " and "SAMPLE" do
            // not.
            return (!string.IsNullOrWhiteSpace(SearchLastName) && !string.IsNullOrWhiteSpace(SearchLastName.Trim())
                    && !string.IsNullOrWhiteSpace(SearchFirstName) && !string.IsNullOrWhiteSpace(SearchFirstName.Trim()));
        }

        /// <summary>
        /// Match rows from the latest history search; created on the first search that has a vessel
        /// id, then cleared and refilled in place.
        /// </summary>
        private CrewOfficeList _potentialMatches;
        public CrewOfficeList PotentialMatches
        {
            get
            {
                return _potentialMatches;
            }
            set
            {
                Set(() => PotentialMatches, ref _potentialMatches, value);
            }
        }

        private void SearchCrewHistory()
        {
            // Shows the match panel at once. It then releases the current token, takes a fresh
            // one, and starts the department load and the history lookup together on it without
            // waiting for them. The name check repeats CanSearchCrewHistory's test for direct
            // calls.
            PotentialMatchesVisibility = true;
            if (!string.IsNullOrWhiteSpace(SearchLastName) && !string.IsNullOrWhiteSpace(SearchFirstName))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                Task.WhenAll(GetDepartmentList(token), SearchCrewHistoryDetails(token));
            }
        }

        private async Task SearchCrewHistoryDetails(CancellationToken token)
        {
            List<CrewServiceDetailResponse> result = new List<CrewServiceDetailResponse>();
            CrewServiceDetailRequest _request = null;
            // Without a vessel id no request is built, and the method returns without touching the
            // matches or _isInitialLoad. A blank PCN filter is sent as an empty string and any
            // other PCN is trimmed.
            if (!string.IsNullOrWhiteSpace(_vesselId))
                _request = new CrewServiceDetailRequest 
                { 
                    FirstName = SearchFirstName, 
                    LastName = SearchLastName, 
                    VesId = _vesselId, 
                    PcnNumber = string.IsNullOrWhiteSpace(SearchPcnNumber) ? string.Empty : SearchPcnNumber.Trim(), 
                    DateOfBirth = SearchDateOfBirth 
                };
            
            if (_request != null)
            {
                // The busy indicator is released in finally, so it clears on success, failure or
                // cancellation. A cancellation is swallowed and leaves result as the empty list.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService
                                      .VesselServiceCoreAPI
                                      .GetCrewMemberFromHistory(
                                          _request,
                                          token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Old rows are cleaned up and removed before new ones are added, so results never
                // build up across searches.
                if (PotentialMatches != null)
                {
                    PotentialMatches.CleanupItems();
                    PotentialMatches.Clear();
                    PotentialMatches.Cleanup();
                }
                    
                if (result != null && result.Any())
                {
                    var potentialMatches = result.Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext)).ToList();
                    if (PotentialMatches == null)
                    {
                        PotentialMatches = new CrewOfficeList(NavigationContext);
                    }
                    PotentialMatches.AddRange(potentialMatches);
                    // Each match gets its own validations and read-only dates. Its department
                    // Lookup is built from its DepId and DepartmentShortCode, and its current
                    // department name and rank description become the starting new values.
                    PotentialMatches.ToList().ForEach(x =>
                    {
                        x.PotentialMatchesValidations();
                        x.IsDateReadOnly = true;
                        x.SelectedDepartment = new Lookup { Identifier = x.DepId, Description = x.DepartmentShortCode };
                        x.NewDepartmentSelected = x.DepartmentName;
                        x.NewRankDescription = x.RankDescription;
                    });
                }
                else
                {
                    // This branch is reached when the call was cancelled or returned nothing.
                    // On the first search of a new tab the match list is created empty, so Add
                    // stays enabled when no one matched.
                    if (PotentialMatches == null)
                    {
                        PotentialMatches = new CrewOfficeList(NavigationContext);
                    }
                    else
                    {
                        PotentialMatches.CleanupItems();
                        PotentialMatches.Clear();
                        PotentialMatches.Cleanup();
                    }
                }
                // Set after either branch, so from here on CanAddCrew no longer falls back to a
                // true initial-load flag.
                _isInitialLoad = false;
            }
        }

        private bool CanAddCrew()
        {
            // Before any search the list is null, and Add is enabled through _isInitialLoad. After
            // a search, Add is enabled while no match is checked and disabled once one is.
            // Example: three matches with none checked gives true, and checking one gives
            // _isInitialLoad, which is now false.
            return (PotentialMatches == null || PotentialMatches.Any(x => x.IsChecked)) ? _isInitialLoad : true;
        }

        private void AddCrew()
        {
            // Switches to the entry panel and clears the search filters. It then starts the
            // nationality and department loads on a fresh token without awaiting them, so the
            // lists arrive later. InitialiseNewCrewData runs before the validations and before any
            // entry setter that writes into the row without checking for it.
            AddCrewVisibility = true;
            HistoricalCrewVisibility = false;
            PotentialMatchesVisibility = false;
            ClearCrewSearch();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            Task.WhenAll(GetNationalityList(token), GetDepartmentList(token));
            InitialiseNewCrewData();
            CreateValidationForAddNewCrew();
        }

        private async Task GetNationalityList(CancellationToken token)
        {
            // A cancelled call or an empty reply leaves NationalityList as it was; only a
            // non-empty list replaces it.
            List<MarineLookup> result = new List<MarineLookup>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService
                                      .CrewOnboardAPI
                                      .GetNationalities(
                                          token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                NationalityList = result;
            }
        }

        private async Task GetDepartmentList(CancellationToken token)
        {
            // Requests only departments flagged for marine use. As with nationalities, only a
            // non-empty reply replaces the current list.
            List<Lookup> result = new List<Lookup>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService
                                      .SSSharedAPI
                                      .GetDepartmentList(
                                          new DepartmentFilter
                                          {
                                              IsUsedInMarine = true
                                          }, false,
                                          token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                DepartmentList = result;
            }
        }

        public void InitialiseNewCrewData()
        {
            // Starts a fresh one-row collection holding an empty response, plus a fixed two-entry
            // gender list; AddCrew calls this before the validations are registered.
            CrewMember = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
            CrewMember.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse(), NavigationContext));
            GenderList = new List<string>();
            GenderList.Add("Male");
            GenderList.Add("Female");
        }

        public override void Refresh(object parameter)
        {
            // A parameter that is not a string leaves the vessel id null, and later searches then
            // send no request.
            _vesselId = parameter as string;
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Unregisters from the messenger first, so no selection message reaches a view model
            // that is being torn down. OnChanged is cleared only after the selections are reset,
            // so those resets still notify the owner. The match rows are cleaned and removed, and
            // the list itself is cleaned, before the base cleanup runs.
            Messenger.Default.Unregister<CrewServiceDetailResponseViewModel>(this, "CrewSelectionChanged");
            if (_historicalSearchCommand != null)
            {
                _historicalSearchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (SelectedCountry != null)
            {
                SelectedCountry = null;
            }
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            if (SelectedRank != null)
            {
                SelectedRank.Cleanup();
                SelectedRank = null;
            }
            if (_addCrewCommand != null)
            {
                _addCrewCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }
            if (GenderList != null)
            {
                GenderList.Clear();
                GenderList = null;
            }
            if (CrewMember != null)
            {
                CrewMember.Cleanup();
                CrewMember = null;
            }
            if (OnChanged != null)
            {
                OnChanged = null;
            }
            if (PotentialMatches != null)
            {
                PotentialMatches.CleanupItems();
                PotentialMatches.Clear();
                PotentialMatches.Cleanup();
                PotentialMatches = null;
            }
            base.Cleanup();
        }
    }
}
