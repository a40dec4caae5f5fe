/*
 * Holds the editable fields of a vessel's management company record, from identifiers and codes to
 * address, country and currency, on top of BaseEntityWrapper, which supplies Entity, dirty
 * tracking and change notification. Each property reads from and writes to the wrapped entity, so
 * the view model keeps no second copy of these values. AuxiliaryCode is the only property with a
 * side effect: a real change starts a short-code existence check through CheckShortCodeExist, and
 * the duplicate flag is exposed as IsVccShortCodeDuplicate. The constructors differ in whether
 * they wrap a caller's entity or a new VesselManagementCompanyDetail, and in the
 * isStartMarkingDirty value they hand to the base.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editable wrapper over VesselManagementCompanyDetail. Properties use the same write-through
    /// pattern as the machinery model: assignments are dropped when Entity is null, the record is
    /// marked dirty only on a real change, and PropertyChanged is raised on every assignment.
    /// </summary>
    public partial class VesselManagementCompanyDetailViewModel : BaseEntityWrapper<VesselManagementCompanyDetail>
    {

        #region fields
        #endregion

        #region Properties 
        public string VesselId
        {
            // The null-conditional read returns null when no entity is wrapped, so a binding shows
            // an empty value instead of throwing.
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals handles null on either side, so writing null over null is not
                    // a change and leaves the dirty state alone. For strings the comparison is
                    // ordinal and case-sensitive, so writing "abc" over "ABC" counts as a change
                    // and marks the record dirty.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// ManagementCompanyId and CompanyName are stored separately, so changing the id here does
        /// not refresh the name; a caller that picks a new company has to set both.
        /// </summary>
        public string ManagementCompanyId
        {
            get { return this.Entity?.ManagementCompanyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ManagementCompanyId, value))
                    {
                        this.Entity.ManagementCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ManagementCompanyId);
                }
            }
        }

        public string CompanyName
        {
            get { return this.Entity?.CompanyName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        public string AlternateCode
        {
            get { return this.Entity?.AlternateCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AlternateCode, value))
                    {
                        this.Entity.AlternateCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AlternateCode);
                }
            }
        }

        public string AuxiliaryCode
        {
            get { return this.Entity?.AuxiliaryCode; }
            set
            {
                // When Entity is null the whole setter is skipped, so no short-code check starts
                // either, even though the value differs from the null that the getter reports.
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AuxiliaryCode, value))
                    {
                        this.Entity.AuxiliaryCode = value;
                        this.AddConditionalIsDirty();
                        // The server check starts only on a real change. It runs after the record
                        // is marked dirty and before PropertyChanged is raised, so entering the
                        // same code again does not query the server.
                        OnAuxiliaryCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxiliaryCode);
                }
            }
        }

        public string CompanyAddress
        {
            get { return this.Entity?.CompanyAddress; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyAddress, value))
                    {
                        this.Entity.CompanyAddress = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyAddress);
                }
            }
        }

        public string CompanyTown
        {
            get { return this.Entity?.CompanyTown; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyTown, value))
                    {
                        this.Entity.CompanyTown = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyTown);
                }
            }
        }

        public string CompanyState
        {
            get { return this.Entity?.CompanyState; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyState, value))
                    {
                        this.Entity.CompanyState = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyState);
                }
            }
        }

        public string CompanyPostCode
        {
            get { return this.Entity?.CompanyPostCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyPostCode, value))
                    {
                        this.Entity.CompanyPostCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyPostCode);
                }
            }
        }

        /// <summary>
        /// CountryID and CountryDescription are independent fields. Setting the id leaves the
        /// description as it was, so the two stay in step only when the caller sets both.
        /// </summary>
        public string CountryID
        {
            get { return this.Entity?.CountryID; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryID, value))
                    {
                        this.Entity.CountryID = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryID);
                }
            }
        }

        /// <summary>
        /// CurrencyId and CurrencyDescription follow the same rule as the country pair: neither
        /// updates the other.
        /// </summary>
        public string CurrencyId
        {
            get { return this.Entity?.CurrencyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        public string CountryDescription
        {
            get { return this.Entity?.CountryDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryDescription, value))
                    {
                        this.Entity.CountryDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryDescription);
                }
            }
        }

        public string CurrencyDescription
        {
            get { return this.Entity?.CurrencyDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyDescription, value))
                    {
                        this.Entity.CurrencyDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyDescription);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Forwards to the three-argument constructor with isStartMarkingDirty set to true, so
        /// callers that omit the flag always get true.
        /// </summary>
        public VesselManagementCompanyDetailViewModel(VesselManagementCompanyDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the new-entity constructor below. Only
        /// that argument and the entity passed in differ between wrapping an existing record and
        /// creating a new one.
        /// </summary>
        public VesselManagementCompanyDetailViewModel(VesselManagementCompanyDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Forwards with isStartMarkingDirty set to true, in the same way as the entity constructor
        /// above.
        /// </summary>
        public VesselManagementCompanyDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly constructed VesselManagementCompanyDetail instead of a caller's entity, so
        /// until properties are assigned they hold whatever that type's constructor leaves in them.
        /// </summary>
        public VesselManagementCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselManagementCompanyDetail(), context, true, isStartMarkingDirty)
        {
        }
        
        /// <summary>
        /// Passes no entity, context or flags to the base, so any wiring that the other
        /// constructors pass in has to come from somewhere else before the setters can store
        /// values.
        /// </summary>
        public VesselManagementCompanyDetailViewModel()
        {
        }
        #endregion

        #region SharedProperties
        /// <summary>
        /// Reached only from the AuxiliaryCode setter, and only on a real change, so each distinct
        /// code entered starts its own check.
        /// </summary>
        private void OnAuxiliaryCodeChanged()
        {
            // The task is not awaited. The setter returns at once, and the duplicate flag, alert
            // and re-validation follow when the server answers.
            var taskHandle = CheckShortCodeExist();
        }

        /// <summary>
        /// Besides the check started from AuxiliaryCode, any caller can set this flag directly, so
        /// it shows the last value written, whether that came from a check or from a direct
        /// assignment.
        /// </summary>
        public bool IsVccShortCodeDuplicate
        {
            get { return _isVccShortCodeDuplicate; }
            // Set raises PropertyChanged only when the flag actually changes.
            set { this.Set(() => this.IsVccShortCodeDuplicate, ref _isVccShortCodeDuplicate, value); }
        }
        #endregion
    }
}
