/*
 * Exposes one pending-sync onboard crew record to bindable UI code by forwarding each property to
 * the wrapped entity. Each setter writes through to the entity, calls AddConditionalIsDirty only
 * on a real value change, and raises PropertyChanged. The entity-taking and context-only
 * constructors both run OnInitialised after the base constructor has stored the entity, so the
 * derived CrewFullName is built from the entity's name fields. The parameterless constructor skips
 * that step.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every field lives on the wrapped entity except CrewFullName, which is held on the wrapper
    /// itself.
    /// </summary>
    public class PendingSyncOnboardCrewViewModel : BaseEntityWrapper<PendingSyncOnboardCrew>
    {
        #region Properties
        /// <summary>
        /// When Entity is null the getter returns null and the setter does nothing, with no
        /// exception and no notification.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // The equality guard keeps an unchanged value from reaching
                    // AddConditionalIsDirty, so re-binding the same text does not count as an
                    // edit.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised inside the null check but outside the equality
                    // check, so bound controls refresh even when the value did not change.
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string ServiceId
        {
            get { return this.Entity != null ? this.Entity.ServiceId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceId, value))
                    {
                        this.Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceId);
                }
            }
        }

        public string CrewFirstName
        {
            get { return this.Entity != null ? this.Entity.CrewFirstName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get { return this.Entity != null ? this.Entity.CrewLastName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string RankShortCode
        {
            get { return this.Entity != null ? this.Entity.RankShortCode : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return this.Entity != null ? this.Entity.RankDescription : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return this.Entity != null ? this.Entity.DepartmentShortCode : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get { return this.Entity != null ? this.Entity.DepartmentName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        /// <summary>
        /// Nullable decimals compare through object.Equals: null against null counts as unchanged,
        /// and null against a number counts as a change.
        /// </summary>
        public decimal? OnboardDays
        {
            get { return this.Entity != null ? this.Entity.OnboardDays : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by numeric value, so replacing 2.5 with 2.50 counts
                    // as no change; the entity keeps 2.5 and AddConditionalIsDirty is not called.
                    if (!object.Equals(this.Entity.OnboardDays, value))
                    {
                        this.Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OnboardDays);
                }
            }
        }

        public decimal? TravelDays
        {
            get { return this.Entity != null ? this.Entity.TravelDays : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TravelDays, value))
                    {
                        this.Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TravelDays);
                }
            }
        }

        public decimal? OvertimeHours
        {
            get { return this.Entity != null ? this.Entity.OvertimeHours : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OvertimeHours, value))
                    {
                        this.Entity.OvertimeHours = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OvertimeHours);
                }
            }
        }

        /// <summary>
        /// Unlike the day and hour fields this total is not nullable, so a wrapper with no entity
        /// reports 0 rather than null.
        /// </summary>
        public decimal TotalEarnings
        {
            get { return this.Entity != null ? this.Entity.TotalEarnings : default(decimal); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalEarnings, value))
                    {
                        this.Entity.TotalEarnings = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalEarnings);
                }
            }
        }

        public decimal TotalDeductions
        {
            get { return this.Entity != null ? this.Entity.TotalDeductions : default(decimal); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalDeductions, value))
                    {
                        this.Entity.TotalDeductions = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalDeductions);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Shortcut that always starts with isStartMarkingDirty set to true.
        /// </summary>
        public PendingSyncOnboardCrewViewModel(PendingSyncOnboardCrew entity, INavigationContext context)
            : this(entity, context, true)
        { }
        /// <summary>
        /// Wraps an existing entity; the third base argument is false here and true in the
        /// blank-entity constructor. OnInitialised must run after base so that Entity is already
        /// assigned when the name is built.
        /// </summary>
        public PendingSyncOnboardCrewViewModel(PendingSyncOnboardCrew entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PendingSyncOnboardCrewViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates and wraps a fresh, empty entity, so CrewFullName starts as an empty string.
        /// </summary>
        public PendingSyncOnboardCrewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PendingSyncOnboardCrew(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Leaves CrewFullName null because OnInitialised is not called; whatever the base does
        /// about Entity is all that happens here.
        /// </summary>
        public PendingSyncOnboardCrewViewModel()
        {

        }
        #endregion

        /// <summary>
        /// CrewFullName is computed once here and is not recomputed when CrewLastName or
        /// CrewFirstName change later.
        /// </summary>
        private void OnInitialised()
        {
            // Blank or whitespace-only parts are dropped: "Smith" and "Anna" give "Smith, Anna",
            // last name only gives "Smith, " with a trailing comma and space, first name only
            // gives "Anna", and both blank give "".
            this.CrewFullName = (string.IsNullOrWhiteSpace(CrewLastName) ? "" : $"{CrewLastName}, ") + (string.IsNullOrWhiteSpace(CrewFirstName) ? "" : CrewFirstName);
        }


        #region Constructed Properties
        /// <summary>
        /// Stored on the wrapper, not in the entity, so changing it never writes back to the entity
        /// and never calls AddConditionalIsDirty.
        /// </summary>
        private string _crewFullName;
        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(() => CrewFullName, ref _crewFullName, value); }
        }
        #endregion
    }
}
