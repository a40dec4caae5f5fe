/*
 * Presents the result of changing an order's account code to bound screens. Each entity-backed
 * property reads through to Entity and writes back only when object.Equals sees a difference. A
 * real change is marked through base.AddConditionalIsDirty, and PropertyChanged is raised for
 * every write made while an entity exists. PrevAccId and ApplicableAuxFlags go through Set on
 * private backing fields instead. Each constructor that supplies or creates an entity reaches
 * OnInitialised once, and that call only registers the validation rules.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps the response for an order's account-code change. Entity-backed properties write
    /// through to the entity and mark the wrapper dirty. PrevAccId and ApplicableAuxFlags live only
    /// on the wrapper and are never written to the entity.
    /// </summary>
    public partial class ChangeVesAccountCodeResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.ChangeVesAccountCodeResponse>
    {
		/// <summary>
		/// The getter returns the backing field, so this property keeps its value even when Entity
		/// is null, unlike the entity-backed properties.
		/// </summary>
		public string PrevAccId
		{
			get
			{
				return this._prevAccId;
			}
			set
			{
				// The setter makes no AddConditionalIsDirty call, so recording the previous
				// account ID does not go through the wrapper's dirty tracking the way the
				// entity-backed setters do.
				this.Set<string>(() => this.PrevAccId, ref this._prevAccId, value);
			}
		}

		/// <summary>
		/// The value is held only in _applicableAuxFlags, and nothing here copies it to or from
		/// Entity. It stays at its type's default value until something assigns it.
		/// </summary>
		public ApplicableAccountAuxiliaries ApplicableAuxFlags
		{
			get
			{
				return this._applicableAuxFlags;
			}
			set
			{
				this.Set<ApplicableAccountAuxiliaries>(() => this.ApplicableAuxFlags, ref this._applicableAuxFlags, value);
			}
		}

        /// <summary>
        /// Returns null when there is no entity, and a set without an entity is dropped with no
        /// notification. Dirty is marked only on a real change, but PropertyChanged fires on every
        /// set, even one that changes nothing. The other entity-backed properties below follow the
        /// same pattern.
        /// </summary>
        public string AccId
        {
            get
            {
                string result;
                // This branch covers a null Entity and keeps the getter from throwing. An instance
                // built with the parameterless constructor passes nothing to the base.
                if (this.Entity != null)
                {
                    result = this.Entity.AccId;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                // A set with no entity is ignored, so values bound before an entity is wrapped are
                // lost rather than buffered for later.
                if (this.Entity != null)
                {
                    // The comparison is ordinal by value. Changing "4000" to "4000 " with a
                    // trailing space counts as a change and marks the wrapper dirty, while
                    // assigning an equal string does not.
                    if (!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        // The call is made through base, so it reaches the BaseEntityWrapper
                        // implementation directly, even if this class overrides
                        // AddConditionalIsDirty.
                        base.AddConditionalIsDirty();
                    }
                    // The notification is raised after the entity holds the new value, so handlers
                    // and validation that read AccId see the updated text.
                    this.RaisePropertyChanged<string>(() => this.AccId);
                }
            }
        }
        public string CoyId
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.CoyId;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No check ties CoyId to AccId; changing the company leaves the account ID as
                    // it was, and the reverse is also true.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CoyId);
                }
            }
        }
        public string OrdOrderNo
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdOrderNo;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdOrderNo, value))
                    {
                        this.Entity.OrdOrderNo = value;
                        base.AddConditionalIsDirty();
                    }
                    // The lambda names the property, so renaming OrdOrderNo keeps the notification
                    // in step; a misspelled string name could not do that.
                    this.RaisePropertyChanged<string>(() => this.OrdOrderNo);
                }
            }
        }
        public string OrdAuxgen1
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdAuxgen1;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdAuxgen1, value))
                    {
                        this.Entity.OrdAuxgen1 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdAuxgen1);
                }
            }
        }
        public string OrdAuxgen3
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdAuxgen3;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Going from null to "" is a change under object.Equals and marks the wrapper
                    // dirty, whereas "" over "" is not.
                    if (!object.Equals(this.Entity.OrdAuxgen3, value))
                    {
                        this.Entity.OrdAuxgen3 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdAuxgen3);
                }
            }
        }
        public string OrdAuxvessel
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdAuxvessel;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    // As in every setter here, the dirty mark comes after the entity is updated,
                    // so AddConditionalIsDirty runs with the new OrdAuxvessel already in place.
                    if (!object.Equals(this.Entity.OrdAuxvessel, value))
                    {
                        this.Entity.OrdAuxvessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdAuxvessel);
                }
            }
        }
        public string OrdRank
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdRank;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdRank, value))
                    {
                        this.Entity.OrdRank = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdRank);
                }
            }
        }
        public string OrdClaims
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdClaims;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The string is stored exactly as given; no trimming or case folding happens,
                    // so "Y" and "y" are distinct stored values.
                    if (!object.Equals(this.Entity.OrdClaims, value))
                    {
                        this.Entity.OrdClaims = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdClaims);
                }
            }
        }
        public string OrdSeasonal
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdSeasonal;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdSeasonal, value))
                    {
                        this.Entity.OrdSeasonal = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdSeasonal);
                }
            }
        }
        public string OrdNationality
        {
            get
            {
                string result;
                if (this.Entity != null)
                {
                    result = this.Entity.OrdNationality;
                }
                else
                {
                    result = null;
                }
                return result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdNationality, value))
                    {
                        this.Entity.OrdNationality = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdNationality);
                }
            }
        }

        /// <summary>
        /// Defaults to starting dirty tracking at once. This overload and the next pass false as
        /// the base's third argument, while the new-entity overloads pass true.
        /// </summary>
        public ChangeVesAccountCodeResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.ChangeVesAccountCodeResponse entity, INavigationContext context)
        : this(entity, context, true)
        {
        }

        /// <summary>
        /// Validation rules are registered here, after the base has taken the entity, because the
        /// rules read the entity through the properties.
        /// </summary>
        public ChangeVesAccountCodeResponseViewModel(EvraTo.Framework.Common.Model.Purchasing.ChangeVesAccountCodeResponse entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty)
        {
            // C# runs the base constructor before this body, so the entity is already in place
            // when the rules are added.
            this.OnInitialised();
        }

        public ChangeVesAccountCodeResponseViewModel(INavigationContext context)
        : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created, empty response. The rules are registered, so AccId fails as
        /// mandatory until it is filled in.
        /// </summary>
        public ChangeVesAccountCodeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new EvraTo.Framework.Common.Model.Purchasing.ChangeVesAccountCodeResponse(), context, true, isStartMarkingDirty)
        {
            // This overload is called directly, and the one-argument overload chains to it, so
            // both new-entity paths register the rules exactly once.
            this.OnInitialised();
        }

        /// <summary>
        /// Registers no validation rules and gives the base no entity or context, so no error is
        /// ever reported for an instance built this way.
        /// </summary>
        public ChangeVesAccountCodeResponseViewModel()
        {
        }

        /// <summary>
        /// The four constructors that set up an entity reach this method exactly once each: two
        /// call it directly and two chain to those.
        /// </summary>
        private void OnInitialised()
        {
            this.AddValidationRules();            
        }
    }
}
