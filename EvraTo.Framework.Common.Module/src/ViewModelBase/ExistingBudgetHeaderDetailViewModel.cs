/*
 * Wraps a budget header record for editing. Plain properties write through to the record and raise
 * a dirty mark only on a real change. The nullable Bud* properties give date and crew-count
 * editors an empty state, which they store in the same record fields as MinValue or 0. Both
 * start-date paths end in OnBudgetStartDateChanged, which copies the start year into BudgetYear,
 * while end-date edits trigger nothing else. The constructor wraps a new empty record and then
 * runs OnInitialised, validation rules keyed on the nullable property names report blank values,
 * and a lazily built command navigates to the vessel named by VesselId.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.ExistingBudgetHeaderDetail>;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExistingBudgetHeaderDetailViewModel : BaseEntityWrapper<ExistingBudgetHeaderDetail>
    {
        /// <summary>
        /// The command is created once on first access and reused, so bindings keep hold of a
        /// single instance.
        /// </summary>
        public RelayCommand NavigateToVesselCommand
        {
            get
            {
                // RelayCommand is built with only an action, so its CanExecute is always true and
                // the bound control stays enabled; the empty-vessel case is handled inside
                // NavigateToVessel instead.
                return _navigateToVesselCommand ?? (_navigateToVesselCommand = new RelayCommand(NavigateToVessel));
            }
        }

        #region Privates

        /// <summary>
        /// Stays null until NavigateToVesselCommand is first read.
        /// </summary>
        private RelayCommand _navigateToVesselCommand = null;

        #endregion

        /// <summary>
        /// Nullable view of the crew count for an editor that can be cleared. Clearing it stores 0,
        /// so the getter never returns null afterwards.
        /// </summary>
        public int? BudCrewCount
        {
            get
            {

                // No null check on Entity here, unlike the wrapped properties, so this relies on
                // the constructor always supplying a record.
                return Entity.BudgetCrewCompCount;
            }
            // Both branches write the same BudgetCrewCompCount field that the plain int property
            // exposes, e.g. entering 12 here makes BudgetCrewCompCount read 12.
            set
            {
                if (value != null)
                {
                    Entity.BudgetCrewCompCount = (int)value;
                }
                else
                {
                    Entity.BudgetCrewCompCount = 0;
                }
                // Only this property's notification is raised, so controls bound to
                // BudgetCrewCompCount are not told about the new value.
                RaisePropertyChanged(() => BudCrewCount);
                // Unlike the wrapped properties, this marks the record dirty unconditionally, even
                // when the same value is written again.
                this.AddIsDirty();
            }
        }
        /// <summary>
        /// DateTime.MinValue in the record stands for "no date": the getter maps it to null, and
        /// clearing the editor writes MinValue back.
        /// </summary>
        public DateTime? BudStartDate
        {
            get
            {
                // If the record's date is left at default(DateTime), which equals MinValue, the
                // date picker shows empty rather than the first day of year 1.
                if (Entity.BudgetStartDate == DateTime.MinValue)
                    return null;

                return Entity.BudgetStartDate;
            }
            set
            {
                // Writes the entity field directly, then runs the same year sync as
                // BudgetStartDate's setter.
                if (value != null)
                {
                    Entity.BudgetStartDate = (DateTime)value;
                }
                else
                {
                    Entity.BudgetStartDate = DateTime.MinValue;
                }

                // The year sync runs on every write through this property, including clearing and
                // rewriting the same date, whereas BudgetStartDate's setter runs it only on a real
                // change.
                OnBudgetStartDateChanged();
                // OnBudgetStartDateChanged raises only the BudgetStartDate name, so this line is
                // what refreshes controls bound to the nullable view.
                RaisePropertyChanged(() => BudStartDate);

                // The handler has already called AddIsDirty, so one write here marks the record
                // dirty twice.
                this.AddIsDirty();
            }
        }
        /// <summary>
        /// Same MinValue-as-empty convention as BudStartDate, applied to the end date.
        /// </summary>
        public DateTime? BudEndDate
        {
            get
            {
                if (Entity.BudgetEndDate == DateTime.MinValue)
                    return null;

                return Entity.BudgetEndDate;
            }
            set
            {
                if (value != null)
                {
                    Entity.BudgetEndDate = (DateTime)value;
                }
                else
                {
                    Entity.BudgetEndDate = DateTime.MinValue;
                }
                // End-date writes run no handler: BudgetYear, BudgetDays and BudgetMonths are left
                // as they were, and no BudgetEndDate notification is raised, so controls on the
                // plain property keep showing the old date.
                RaisePropertyChanged(() => BudEndDate);

                this.AddIsDirty();
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the property is valid. The crew count
        /// rule fires only on null, which the setter never stores, so a count of 0 passes.
        /// </summary>
        private void CreateValidationRules()
        {
            // GetPropertyName takes the name from the lambda, here BudCrewCount, so each rule is
            // keyed to the nullable property the editor binds to, not to the plain int or DateTime
            // one, and a rename through the lambda keeps the key in step.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.BudCrewCount), () =>
            {
                if (!this.BudCrewCount.HasValue)
                {
                    return "Amount cannot be zero.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.BudStartDate), () =>
            {
                // Empty here means MinValue in the record, as mapped by BudStartDate's getter.
                if (!this.BudStartDate.HasValue)
                {
                    return "Date cannot be blank.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.BudEndDate), () =>
            {
                if (!this.BudEndDate.HasValue)
                {
                    return "Date cannot be blank.";
                }
                return null;
            });
        }

        /// <summary>
        /// Does nothing when there is no vessel id; blank or whitespace ids are treated as missing.
        /// </summary>
        private void NavigateToVessel()
        {
            if (!string.IsNullOrWhiteSpace(this.VesselId))
            {
                // VesselId reads null when no record is wrapped, so the guard above also stops
                // navigation in that case.
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(this.VesselId, false, false);
            }
        }

        /// <summary>
        /// Each plain property from here to BudgetHeaderId writes the record and calls
        /// AddConditionalIsDirty only when object.Equals reports a difference. Every write made
        /// while a record is wrapped raises its notification.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string VesselImoNumber
        {
            get { return Entity != null ? Entity.VesselImoNumber : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselImoNumber, value))
                    {
                        Entity.VesselImoNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselImoNumber);
                }
            }
        }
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
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string BudgetType
        {
            get { return Entity != null ? Entity.BudgetType : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetType, value))
                    {
                        Entity.BudgetType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetType);
                }
            }
        }
        /// <summary>
        /// ChartOfAccount and ChartOfAccountId are stored separately, and setting one does not
        /// update the other, so callers must write both.
        /// </summary>
        public string ChartOfAccount
        {
            get { return Entity != null ? Entity.ChartOfAccount : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartOfAccount, value))
                    {
                        Entity.ChartOfAccount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartOfAccount);
                }
            }
        }
        public string ChartOfAccountId
        {
            get { return Entity != null ? Entity.ChartOfAccountId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartOfAccountId, value))
                    {
                        Entity.ChartOfAccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartOfAccountId);
                }
            }
        }
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        /// <summary>
        /// A real change also updates BudgetYear from the new date; writing the same date skips
        /// that.
        /// </summary>
        public DateTime BudgetStartDate
        {
            get { return Entity != null ? Entity.BudgetStartDate : default(DateTime); }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same day with a
                    // different time of day counts as a change and reruns the year sync.
                    if (!object.Equals(Entity.BudgetStartDate, value))
                    {
                        Entity.BudgetStartDate = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity holds the new date, since the handler reads the
                        // year back from it.
                        OnBudgetStartDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.BudgetStartDate);
                }
            }
        }
        public DateTime BudgetEndDate
        {
            // This reads the same field as BudEndDate, so MinValue written here shows as an empty
            // date there, yet only this property's name is notified.
            get { return Entity != null ? Entity.BudgetEndDate : default(DateTime); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetEndDate, value))
                    {
                        Entity.BudgetEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetEndDate);
                }
            }
        }
        /// <summary>
        /// BudgetDays and BudgetMonths are stored as set; nothing here derives them from the start
        /// and end dates, so a date change leaves them unchanged until a caller updates them.
        /// </summary>
        public int BudgetDays
        {
            get { return Entity != null ? Entity.BudgetDays : default(int); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetDays, value))
                    {
                        Entity.BudgetDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetDays);
                }
            }
        }
        /// <summary>
        /// OnBudgetStartDateChanged also writes this value, so a year set here is overwritten by
        /// the next start-date edit; e.g. setting 2026 and then picking a start in 2025 leaves
        /// 2025.
        /// </summary>
        public int BudgetYear
        {
            get { return Entity != null ? Entity.BudgetYear : default(int); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetYear);
                }
            }
        }
        public decimal BudgetMonths
        {
            get { return Entity != null ? Entity.BudgetMonths : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetMonths, value))
                    {
                        Entity.BudgetMonths = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetMonths);
                }
            }
        }
        /// <summary>
        /// VesselOwnerId and VesselOwnerDescription are separate stored values; neither is looked
        /// up or updated from the other.
        /// </summary>
        public string VesselOwnerId
        {
            get { return Entity != null ? Entity.VesselOwnerId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOwnerId, value))
                    {
                        Entity.VesselOwnerId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselOwnerId);
                }
            }
        }
        public string VesselOwnerDescription
        {
            get { return Entity != null ? Entity.VesselOwnerDescription : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOwnerDescription, value))
                    {
                        Entity.VesselOwnerDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselOwnerDescription);
                }
            }
        }
        /// <summary>
        /// The navigation command reads this value when it runs, so changing it retargets the
        /// existing command instance without rebuilding it.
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
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// This is the same record field as BudCrewCount, but writes here use the conditional dirty
        /// check and raise no BudCrewCount notification, so the nullable editor is not refreshed.
        /// </summary>
        public int BudgetCrewCompCount
        {
            get { return Entity != null ? Entity.BudgetCrewCompCount : default(int); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetCrewCompCount, value))
                    {
                        Entity.BudgetCrewCompCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetCrewCompCount);
                }
            }
        }
        public string BudgetStatusId
        {
            get { return Entity != null ? Entity.BudgetStatusId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetStatusId, value))
                    {
                        Entity.BudgetStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetStatusId);
                }
            }
        }
        public string BudgetHeaderId
        {
            get { return Entity != null ? Entity.BudgetHeaderId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetHeaderId, value))
                    {
                        Entity.BudgetHeaderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetHeaderId);
                }
            }
        }

        /// <summary>
        /// Calls OnInitialised once the base wrapper is built, so it sees the new empty record and
        /// context.
        /// </summary>
        public ExistingBudgetHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new ExistingBudgetHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        /// <summary>
        /// Keeps the year in line with the start date, e.g. a start of 15 March 2025 sets
        /// BudgetYear to 2025. A MinValue start gives year 1.
        /// </summary>
        void OnBudgetStartDateChanged()
        {
            // Going through the BudgetYear property rather than the field raises its notification
            // and its own conditional dirty mark; with no record wrapped, the getter gives
            // default(DateTime) and the setter drops the write.
            this.BudgetYear = this.BudgetStartDate.Year;            
            // Marks dirty again regardless of whether BudgetYear's own setter saw a change.
            this.AddIsDirty();
            // On the BudStartDate path this is the only BudgetStartDate notification; on the
            // BudgetStartDate path that setter raises the same name again once this returns.
            this.RaisePropertyChanged(() => this.BudgetStartDate);
        }
    }
}
