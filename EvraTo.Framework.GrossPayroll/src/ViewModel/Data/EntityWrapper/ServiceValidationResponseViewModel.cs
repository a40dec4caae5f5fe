/*
 * Presents one service-validation result as a bindable row. Each property reads from and writes to
 * the wrapped entity, falls back to null, zero or false when there is no entity, and calls
 * AddConditionalIsDirty only on a real change. The constructors wrap a given or new entity and
 * then build a display name once from the surname and forename. Employment start dates are
 * filtered by the summary flag, so IsSummary must hold its final value on the entity before the
 * date is assigned. Validation errors are flattened to display text, and a lazily built command
 * opens the person's crew records by one of two routes, chosen by a security permission, until
 * Cleanup releases it.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper
{
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps one service-validation result for grid display; each setter writes through to the
    /// wrapped entity and marks the row dirty only when the value actually differs.
    /// </summary>
    public class ServiceValidationResponseViewModel : BaseEntityWrapper<ServiceValidationResponse>
    {
        /// <summary>
        /// Backing field for the display name. It is filled by OnInitialised and otherwise only
        /// through the CrewFullName setter, never from the entity.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Holds the navigation command after first use. It is null until NavToBiodataCommand is
        /// read, and null again after Cleanup.
        /// </summary>
        private RelayCommand _navToBiodataCommand;

        /// <summary>
        /// This identifier is read at click time by both navigation paths in ShowBioData, so an
        /// edit made here changes which person is opened.
        /// </summary>
        public string CrewId
        {
            // Reads straight from the entity each time, so a change made to the entity elsewhere
            // shows up on the next read, though no notification is raised for it.
            get { return this.Entity?.CrewId; }
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (this.Entity != null)
                {
                    // object.Equals on strings compares by value and is case sensitive. Assigning
                    // "ABC" over "abc" counts as a change, and so does assigning an empty string
                    // over null.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        // Reached only inside the changed branch, so reassigning the stored value
                        // leaves the row's dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // Change notification is raised even when the value is unchanged, so bindings
                    // refresh on every assignment.
                    this.RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewFirstName
        {
            get { return this.Entity?.CrewFirstName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get { return this.Entity?.CrewLastName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string RankShortCode
        {
            get { return this.Entity?.RankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return this.Entity?.RankDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// This is the only entity-backed property whose setter alters the incoming value; every
        /// other setter stores exactly what it is given.
        /// </summary>
        public System.DateTime? EmploymentStartDate
        {
            get { return this.Entity?.EmploymentStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Runs before the equality check, so on a non-summary row any date is replaced
                    // with null and the entity's date is cleared.
                    OnEmploymentStartDateChanging(ref value);
                    // The comparison uses the already filtered value. Assigning a date on a
                    // non-summary row whose stored date is already null therefore changes nothing
                    // and does not mark the row dirty.
                    if (!object.Equals(this.Entity.EmploymentStartDate, value))
                    {
                        this.Entity.EmploymentStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EmploymentStartDate);
                }
            }
        }

        public decimal PayrollPaydays
        {
            // Paydays read as zero when no entity is wrapped, so grid cells never see null.
            get { return this.Entity?.PayrollPaydays ?? 0m; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by numeric value, so assigning 5.00m over a stored
                    // 5.0m is not a change: the entity keeps 5.0m and the row stays clean.
                    if (!object.Equals(this.Entity.PayrollPaydays, value))
                    {
                        this.Entity.PayrollPaydays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayrollPaydays);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no check that it agrees with PayrollPaydays, ServiceDays or any
        /// date range.
        /// </summary>
        public decimal ExpectedPaydays
        {
            get { return this.Entity?.ExpectedPaydays ?? 0m; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpectedPaydays, value))
                    {
                        this.Entity.ExpectedPaydays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ExpectedPaydays);
                }
            }
        }

        public int RankSequenceNumber
        {
            // Reads 0 when there is no entity, which looks the same as a real sequence number of
            // 0.
            get { return this.Entity?.RankSequenceNumber ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSequenceNumber, value))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public bool IsOfficer
        {
            // default(bool) is false, so a row with no entity reads as not an officer.
            get { return this.Entity?.IsOfficer ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOfficer, value))
                    {
                        this.Entity.IsOfficer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsOfficer);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string StsId
        {
            get { return this.Entity?.StsId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StsId, value))
                    {
                        this.Entity.StsId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StsId);
                }
            }
        }

        public string StsDescription
        {
            get { return this.Entity?.StsDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StsDescription, value))
                    {
                        this.Entity.StsDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StsDescription);
                }
            }
        }

        /// <summary>
        /// No range is enforced here; any decimal, including a negative one, is stored as given.
        /// </summary>
        public decimal PayRatio
        {
            get { return this.Entity?.PayRatio ?? 0m; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayRatio, value))
                    {
                        this.Entity.PayRatio = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayRatio);
                }
            }
        }

        public bool PermitOverlap
        {
            get { return this.Entity?.PermitOverlap ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PermitOverlap, value))
                    {
                        this.Entity.PermitOverlap = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PermitOverlap);
                }
            }
        }

        /// <summary>
        /// Stored independently of ServiceEndDate. Nothing here checks that the start comes before
        /// the end or recomputes ServiceDays from the two dates.
        /// </summary>
        public System.DateTime? ServiceStartDate
        {
            get { return this.Entity?.ServiceStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Null compares equal to null, so clearing an already empty date is not a
                    // change. Two set dates compare by their full date and time, so the same day
                    // at a different time counts as a change.
                    if (!object.Equals(this.Entity.ServiceStartDate, value))
                    {
                        this.Entity.ServiceStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public System.DateTime? ServiceEndDate
        {
            get { return this.Entity?.ServiceEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceEndDate, value))
                    {
                        this.Entity.ServiceEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public decimal ServiceDays
        {
            get { return this.Entity?.ServiceDays ?? 0m; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceDays, value))
                    {
                        this.Entity.ServiceDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ServiceDays);
                }
            }
        }

        /// <summary>
        /// OnEmploymentStartDateChanging reads this flag, so it decides whether EmploymentStartDate
        /// can hold a value at all.
        /// </summary>
        public bool IsSummary
        {
            get { return this.Entity?.IsSummary ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    // Changing the flag does not revisit EmploymentStartDate. A date already
                    // stored stays when a row becomes non-summary, and a date cleared earlier is
                    // not restored when the row becomes a summary.
                    if (!object.Equals(this.Entity.IsSummary, value))
                    {
                        this.Entity.IsSummary = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsSummary);
                }
            }
        }

        public string NationalityId
        {
            get { return this.Entity?.NationalityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NationalityId, value))
                    {
                        this.Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public string PcnId
        {
            get { return this.Entity?.PcnId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PcnId, value))
                    {
                        this.Entity.PcnId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PcnId);
                }
            }
        }
        /// <summary>
        /// Defaults to starting dirty tracking immediately.
        /// </summary>
        public ServiceValidationResponseViewModel(ServiceValidationResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The false passed to the base appears alongside a supplied entity, while the context-only
        /// constructor below passes true with a newly created entity.
        /// </summary>
        public ServiceValidationResponseViewModel(ServiceValidationResponse entity, INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor so that the name getters read the wrapped entity.
            // With a null entity both parts read null and the full name comes out empty.
            this.OnInitialised();
        }

        public ServiceValidationResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh, empty response; the full name comes out empty because both name parts are
        /// null.
        /// </summary>
        public ServiceValidationResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ServiceValidationResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor skips OnInitialised, so CrewFullName stays null here.
        /// </summary>
        public ServiceValidationResponseViewModel()
        {
        }

        /// <summary>
        /// Computed once at construction only; later edits to first or last name do not refresh
        /// CrewFullName.
        /// </summary>
        private void OnInitialised()
        {
            // Blank parts are dropped so there is no dangling comma, for example "Smith, John", or
            // just "Smith" when the first name is blank.
            CrewFullName = string.Join(", ", new List<string>() { CrewLastName, CrewFirstName }
                 .Where(name => !string.IsNullOrWhiteSpace(name)));
        }

        /// <summary>
        /// Only summary rows keep an employment start date.
        /// </summary>
        private void OnEmploymentStartDateChanging(ref System.DateTime? value)
        {
            // IsSummary reads the entity's current flag, so the order of assignment matters. On a
            // new row, setting EmploymentStartDate before IsSummary = true stores null, while the
            // reverse order keeps the date.
            if (!IsSummary)
                value = null;
        }

        //UI PROPS
        public string CrewFullName
        {
            get
            {
                // Returns the cached string. It is null after the parameterless constructor and a
                // string, possibly empty, after any other constructor.
                return this._crewFullName;
            }
            set
            {
                // Set updates the backing field and raises CrewFullName's notification. Unlike the
                // entity-backed properties, it neither touches the entity nor calls
                // AddConditionalIsDirty, so setting the name here does not make the row dirty.
                this.Set(() => this.CrewFullName, ref this._crewFullName, value);
            }
        }

        /// <summary>
        /// One error per line, each prefixed with "- "; empty when there is no entity or no errors.
        /// This is a computed property with no change notification of its own.
        /// </summary>
        public string ErrorMessages => this.Entity != null && this.Entity.ValidationErrors != null && this.Entity.ValidationErrors.Any()
            ? string.Join("\n", this.Entity.ValidationErrors.Select(r => "- " + r.ErrorMessage))
            : string.Empty;

        /// <summary>
        /// Created lazily and reused; Cleanup drops it so the next access builds a new one.
        /// </summary>
        public RelayCommand NavToBiodataCommand =>
              _navToBiodataCommand ?? (_navToBiodataCommand =
              new RelayCommand(ShowBioData));

        /// <summary>
        /// The command is built without a can-execute check, so it stays enabled, and each
        /// execution reads the current property values rather than values captured when the command
        /// was created.
        /// </summary>
        private void ShowBioData()
        {
            // Which navigation runs depends on this crew security key's permission.
            if (VMService.ModuleService.GetSecurityKey("Crew", "EE4F0D6F-E706-4117-B819-0B27F5D98223").Permission)
            {
                // The entry is built from the properties at click time, so with no entity every
                // field is null. It also carries NationalityId, which the summary route below does
                // not pass.
                var listItemAdded = new Common.Module.ViewModel.Crew.CrewWorkingListUserPreferenceDetail()
                {
                    CrewID = CrewId,
                    Rank = RankShortCode,
                    CrewForeName = CrewFirstName,
                    CrewSurName = CrewLastName,
                    PCN = PcnId,
                    Nationality = NationalityId
                };
                // The person is added to the user's working list before navigating, so the
                // working-list view can find them.
                Common.Module.ViewModel.Crew.UserPreference.UserPreferenceFactory.CrewWorkingList.AddOrUpdate(listItemAdded);

                // DiscardPreviousSelection makes the working list open on this person, on the
                // service history tab.
                VMService.ModuleNavigationService.Crew.CrewNavigateWorkingLists(new Common.ModuleNavigation.Crew.CrewNavParam
                {
                    DefaultTypeSelectionOnLoad = null,
                    DiscardPreviousSelection = true,
                    NavigateSelectedTab = "SelectServiceHistoryTab",
                });
            }
            else
            {
                // Without the permission, the crew summary opens directly for this person instead
                // of going through the working list.
                var crewWorkingListViewModel = new CrewWorkingListViewModel(this.NavigationContext, false)
                {
                    CrewId = CrewId,
                    CrewRank = RankShortCode,
                    CrewForeName = CrewFirstName,
                    CrewSurName = CrewLastName,
                    PersonalCompanyNumber = PcnId,
                    TabToBeSelected = CrewBioDataTab.SelectServiceHistoryTab,
                };

                // The view model built above exists only for this call. Its TabToBeSelected names
                // the service history tab, matching the tab that the permitted path requests by
                // string. The remaining null and false arguments are passed as they stand.
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(
                    crewWorkingListViewModel,
                    CrewId,
                    null,
                    false);
            }
        }
        /// <summary>
        /// Only the command field is cleared by this override. The cached full name and the wrapped
        /// entity are not touched here.
        /// </summary>
        public override void Cleanup()
        {
            // Released before the base cleanup so the command no longer holds this view model.
            _navToBiodataCommand = null;
            base.Cleanup();
        }
    }
}
