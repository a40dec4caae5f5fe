/*
 * Exposes the fields of a VesselCompanySearchResponse as bindable string properties, and each one
 * reads from and writes to the Entity held by BaseEntityWrapper. Construction hands the entity,
 * the navigation context and the dirty-marking flag to the base, always with false and true for
 * its other two flags. Every setter follows the same order: check for an entity, compare the old
 * and new value, write and mark dirty only on a difference, then raise the change notification.
 * This class keeps no fields of its own, so all values live on the wrapped entity.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one vessel company search result. It has no validation or computed values; each
    /// property just passes through to Entity with null-safe reads and dirty tracking.
    /// </summary>
    public class VesselCompanySearchResponseViewModel : BaseEntityWrapper<VesselCompanySearchResponse>
    {
        /// <summary>
        /// The entity is wrapped as given, and this constructor does not reject null; with a null
        /// entity every getter returns null and every setter is ignored.
        /// </summary>
        public VesselCompanySearchResponseViewModel(VesselCompanySearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This overload chains to the three-argument constructor with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public VesselCompanySearchResponseViewModel(VesselCompanySearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region public properties

        public string VesselCompanyName
        {
            // Reading with no entity gives null, the same as an entity whose name is null, so
            // bindings cannot tell the two cases apart.
            get { return this.Entity != null ? this.Entity.VesselCompanyName : null; }
            set
            {
                // A setter on a missing entity is ignored, with no dirty mark and no notification.
                if ((this.Entity != null))
                {
                    // Dirty is marked only when the value differs, with null compared equal to
                    // null.
                    if (object.Equals(this.Entity.VesselCompanyName, value) != true)
                    {
                        this.Entity.VesselCompanyName = value;
                        // The dirty mark comes after the entity has been written, so the new value
                        // is already on the entity when the dirty state changes.
                        this.AddConditionalIsDirty();
                    }
                    // Notification fires on every assignment while an entity exists, even when the
                    // value is unchanged.
                    this.RaisePropertyChanged<string>(() => VesselCompanyName);
                }
            }
        }


        /// <summary>
        /// CompanyCoyId, CompanyId and CoyId are three separate entity fields. Setting one never
        /// changes the others.
        /// </summary>
        public string CompanyCoyId
        {
            get { return this.Entity != null ? this.Entity.CompanyCoyId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CompanyCoyId, value) != true)
                    {
                        this.Entity.CompanyCoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CompanyCoyId);
                }
            }
        }


        /// <summary>
        /// Assigning the same id twice, for example "C1" and then "C1" again, marks the record
        /// dirty once but raises two notifications.
        /// </summary>
        public string CompanyId
        {
            get { return this.Entity != null ? this.Entity.CompanyId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CompanyId, value) != true)
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CompanyId);
                }
            }
        }

        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CoyId, value) != true)
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CoyId);
                }
            }
        }

        /// <summary>
        /// object.Equals treats an empty string and null as different values, so changing
        /// AccountsOffice from null to "" marks the record dirty.
        /// </summary>
        public string AccountsOffice
        {
            get { return this.Entity != null ? this.Entity.AccountsOffice : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AccountsOffice, value) != true)
                    {
                        this.Entity.AccountsOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => AccountsOffice);
                }
            }
        }

        /// <summary>
        /// String equality here is ordinal and case-sensitive, so changing "ab" to "AB" counts as a
        /// change and marks the record dirty.
        /// </summary>
        public string AuxCode
        {
            get { return this.Entity != null ? this.Entity.AuxCode : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AuxCode, value) != true)
                    {
                        this.Entity.AuxCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => AuxCode);
                }
            }
        }

        /// <summary>
        /// VesselName and VesselCompanyName are separate entity fields, and writing one leaves the
        /// other unchanged.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.VesselName, value) != true)
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => VesselName);
                }
            }
        }

        /// <summary>
        /// VesId is held as a string like the other ids, so no parsing or range check happens when
        /// it is assigned.
        /// </summary>
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.VesId, value) != true)
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => VesId);
                }
            }
        }
        #endregion
    }
}
