/*
 * Wraps a PC inventory record for editing and display. Entity-backed properties write through to
 * the wrapped record and mark it dirty only when a value changes. Display-only state (status,
 * status code, colour, age, and the scanned, net and view-mode flags) lives in fields and only
 * raises change notifications. OnInitialised derives the status fields from IsDeleted, the age
 * from InstalledDate, and the Windows update list from the record's critical updates. It then
 * registers the validations for name, audit date and location.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.PcInventory;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    /// <summary>
    /// This is the Viewmodel for <see cref="T:PcInventoryDetails"/>.
    /// </summary>
    public partial class PcInventoryDetailsViewModel : BaseEntityWrapper<PcInventoryDetails>
    {
        /// <summary>
        /// The selected vessel.
        /// </summary>
        private UserMenuItem _selectedVessel;
        
        /// <summary>
        /// Gets or sets the Audit Date.
        /// </summary>
        /// <value>Audit Date.</value>
        public DateTime? AuditDate
        {
            // Without an entity the getter returns null, and the setter below ignores the value.
            get { return Entity == null ? default(DateTime?) : Entity.AuditDate; }
            set
            {
                // The record is marked dirty only on a real change, but PropertyChanged is raised
                // on every set while an entity exists.
                if (Entity != null)
                {
                    if (object.Equals(this.Entity.AuditDate, value) == false)
                    {
                        this.Entity.AuditDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuditDate);
                }
            }
        }
        /// <summary>
        /// These fields are not stored on the entity. They are derived in OnInitialised or set by
        /// the view, so changing them never marks the record dirty.
        /// </summary>
        private InventoryStatus? _status;
        private EvraTo.Framework.Common.Model.KPI _statusColor;
        private string _statusDescription;
        private string _statusCode;
        private string _age;
        private bool _isPcScanned;
        private bool _isNet;
        private bool _isInViewMode;
        /// <summary>
        /// Gets or sets the IsDeleted.
        /// </summary>
        /// <value>IsDeleted.</value>
        public Nullable<bool> IsDeleted
        {
            get
            {
                // Null is returned both with no entity and for a record whose flag is unset, and
                // OnInitialised treats both as not deleted.
                return Entity == null ? default(Nullable<bool>) : Entity.IsDeleted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InstalledDate.
        /// </summary>
        /// <value>InstalledDate.</value>
        public Nullable<DateTime> InstalledDate
        {
            get
            {
                // InstalledDate drives the Age text, but only at initialisation: setting it later
                // does not recompute Age.
                return Entity == null ? default(Nullable<DateTime>) : Entity.InstalledDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals compares the nullable values, so going from null to a date, or
                    // between dates, counts as a change, while setting the same date again does
                    // not dirty the record.
                    if (!Equals(this.Entity.InstalledDate, value))
                    {
                        this.Entity.InstalledDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InstalledDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Net.
        /// </summary>
        /// <value>Net.</value>
        public Nullable<bool> Net
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.Net;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.Net, value))
                    {
                        this.Entity.Net = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Net);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>Status.</value>
        Nullable<InventoryStatus> Status
        {
            get
            {
                return this._status;
            }
            set
            {
                // Unlike the entity-backed properties, these field-backed setters raise
                // PropertyChanged only when the value actually changes.
                if (this._status != value)
                {
                    this._status = value;
                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription.
        /// </summary>
        /// <value>Status.</value>
        string StatusDescription
        {
            get
            {
                return this._statusDescription;
            }
            set
            {
                if (this._statusDescription != value)
                {
                    this._statusDescription = value;
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusCode .
        /// </summary>
        /// <value>Status.</value>
        string StatusCode
        {
            get
            {
                return this._statusCode;
            }
            set
            {
                if (this._statusCode != value)
                {
                    this._statusCode = value;
                    this.RaisePropertyChanged(() => this.StatusCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusColor.
        /// </summary>
        /// <value>Status.</value>
        EvraTo.Framework.Common.Model.KPI StatusColor
        {
            get
            {
                return this._statusColor;
            }
            set
            {
                if (this._statusColor != value)
                {
                    this._statusColor = value;
                    this.RaisePropertyChanged(() => this.StatusColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Age.
        /// </summary>
        /// <value>Age.</value>
        string Age
        {
            get
            {
                return this._age;
            }
            set
            {
                if (this._age != value)
                {
                    this._age = value;
                    this.RaisePropertyChanged(() => this.Age);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UpdatedOn.
        /// </summary>
        public DateTime UpdatedOn
        {
            get
            {
                // UpdatedOn is not nullable, so with no entity it reads as DateTime.MinValue.
                return Entity == null ? default(DateTime) : Entity.UpdatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsPcScanned.
        /// </summary>
        public bool IsPcScanned
        {
            get
            {
                return this._isPcScanned;
            }

            set
            {
                if (this._isPcScanned != value)
                {
                    this._isPcScanned = value;
                    this.RaisePropertyChanged(() => this.IsPcScanned);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsNet.
        /// </summary>
        public bool IsNet
        {
            get
            {
                return this._isNet;
            }

            set
            {
                if (this._isNet != value)
                {
                    this._isNet = value;
                    this.RaisePropertyChanged(() => this.IsNet);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsInViewMode.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return this._isInViewMode;
            }

            set
            {
                if (this._isInViewMode != value)
                {
                    this._isInViewMode = value;
                    this.RaisePropertyChanged(() => this.IsInViewMode);
                }
            }
        }
        
        /// <summary>
        /// Created lazily in OnInitialised, and only when the record has critical updates, so it
        /// stays null for a record without any.
        /// </summary>
        private SpecialisedObservableCollection<PcInventoryCriticalUpdate> _windowsUpdates ;

        /// <summary>
        /// This method adds a list of validations to the view model.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns an error message or an empty string when the value passes. Name
            // and Location fail on null, empty or whitespace-only text, and AuditDate fails only
            // when it has no value.
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => AuditDate, () => !AuditDate.HasValue ? "Audit date cannot be blank." : string.Empty);
            AddPropertyValidation(() => Location, () => string.IsNullOrWhiteSpace(Location) ? "Location cannot be blank." : string.Empty);
        }

        /// <summary>
        /// This method is called when the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {
            #region Generated Data Binding X

            // Only IsDeleted == true counts as deleted. Null and false both give Active, code "A"
            // and green, and deleted gives code "DL" and red.
            Status = IsDeleted == true ? InventoryStatus.Deleted : InventoryStatus.Active;
            StatusDescription = IsDeleted == true ? EnumsHelper.GetDescription(InventoryStatus.Deleted) : EnumsHelper.GetDescription(InventoryStatus.Active);
            StatusCode = IsDeleted == true ? "DL" : "A";
            StatusColor = IsDeleted == true ? KPI.Red : KPI.Green;

            //Set the age
            if (this.InstalledDate != null && this.InstalledDate.Value != default(DateTime))
            {
                // An unset or default install date skips the age, and Age stays null.
                DateTime fromDate = InstalledDate.Value;
                DateTime toDate = DateTime.Now;
                // Whole months are counted, less one if today's day of the month is before the
                // install day. For example, install 20 Mar 2020 and today 10 Jan 2023 give 36 + 1
                // - 3 - 1 = 33 months, then years = 2 and months = 9, so Age is "2 Yr. 9 M".
                int months = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month + (toDate.Day >= fromDate.Day ? 0 : -1);
                var years = months / 12;
                months -= years * 12;
                // A zero part is omitted, so exactly 12 months gives "1 Yr. " with a trailing
                // space.
                Age = string.Format("{0}{1}", ((years > 0) ? "" + years + " Yr. " : string.Empty), ((months > 0) ? "" + months.ToString() + " M" : string.Empty));
                // Under one whole month, days are counted instead, and the +1 makes the install
                // day itself count as day 1, so a PC installed today shows "1 Day(s)". An install
                // date in a later month gives a negative month count, so both parts are dropped,
                // this branch is skipped, and Age is left empty.
                if (string.IsNullOrWhiteSpace(Age) && years == 0 && months == 0)
                {
                    var age = (DateTime.Now.Date - InstalledDate.Value).Days + 1;
                    Age = age.ToString() + " Day(s)";
                }
            }
            

            // The critical updates are copied only when the entity exists and the list has at
            // least one item.
            if (this.Entity != null)
            {
                //Map the Critical updates to windows updates
                if (this.Entity.CriticalUpdates != null && this.Entity.CriticalUpdates.Any())
                {
                    if(WindowsUpdates == null)
                    {
                        // The collection is bound to this view model's NavigationContext and
                        // created only once. AddRange appends, so running this again adds the same
                        // updates a second time.
                        WindowsUpdates = new SpecialisedObservableCollection<PcInventoryCriticalUpdate>(NavigationContext);
                    }
                    WindowsUpdates.AddRange(this.Entity.CriticalUpdates.ToList());
                }
            }

            // Create Validations.
            CreateValidations();

            #endregion
        }
    }
}
