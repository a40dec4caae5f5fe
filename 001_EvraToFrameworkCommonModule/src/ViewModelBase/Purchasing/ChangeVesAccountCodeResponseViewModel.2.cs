using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.ChannelQueries;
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
    public class ChangeVesAccountCodeResponseViewModel : BaseEntityWrapper<Model.Purchasing.ChangeVesAccountCodeResponse>
    {
        /// <summary>
        /// The account code the order had before the change. The AccId rule compares against it, so
        /// it must be set before validation runs or the same-code check is skipped.
        /// </summary>
        private string _prevAccId;
		public string PrevAccId
		{
			get
			{
				return this._prevAccId;
			}
			set
			{
				this.Set<string>((Expression<Func<string>>)(() => this.PrevAccId), ref this._prevAccId, value);
			}
		}

        /// <summary>
        /// Says which analysis fields are mandatory for the chosen account. While this is null,
        /// none of the conditional rules fire.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;

		public ApplicableAccountAuxiliaries ApplicableAuxFlags
		{
			get
			{
				return this._applicableAuxFlags;
			}
			set
			{
				this.Set<ApplicableAccountAuxiliaries>((Expression<Func<ApplicableAccountAuxiliaries>>)(() => this.ApplicableAuxFlags), ref this._applicableAuxFlags, value);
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.AccId, value);
                    if (flag2)
                    {
                        this.Entity.AccId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccId);
                }
            }
        }
        public string CoyId
        {
            get
            {
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.CoyId, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdOrderNo, value);
                    if (flag2)
                    {
                        this.Entity.OrdOrderNo = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OrdOrderNo);
                }
            }
        }
        public string OrdAuxgen1
        {
            get
            {
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdAuxgen1, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdAuxgen3, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdAuxvessel, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdRank, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdClaims, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdSeasonal, value);
                    if (flag2)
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
                bool flag = this.Entity != null;
                string result;
                if (flag)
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
                bool flag = this.Entity != null;
                if (flag)
                {
                    bool flag2 = !object.Equals(this.Entity.OrdNationality, value);
                    if (flag2)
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
        public ChangeVesAccountCodeResponseViewModel(Model.Purchasing.ChangeVesAccountCodeResponse entity, INavigationContext context)
        : this(entity, context, true)
        {
        }

        /// <summary>
        /// Validation rules are registered here, after the base has taken the entity, because the
        /// rules read the entity through the properties.
        /// </summary>
        public ChangeVesAccountCodeResponseViewModel(Model.Purchasing.ChangeVesAccountCodeResponse entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty)
        {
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
        : base(new Model.Purchasing.ChangeVesAccountCodeResponse(), context, true, isStartMarkingDirty)
        {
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
        /// Each rule returns an error text, or null when the value is valid, and is registered
        /// under its property name. The rules read current values at evaluation time, so later
        /// changes to PrevAccId or the flags change the result.
        /// </summary>
        private void AddValidationRules()
        {
            // A blank or whitespace-only code always fails. A code equal to PrevAccId fails only
            // if PrevAccId is not blank. The comparison is ordinal and case-sensitive: with
            // PrevAccId "A100", the value "A100" fails but "a100" passes.
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => AccId), () => 
            {
                if (string.IsNullOrWhiteSpace(AccId))
                {
                    return "Account code is mandatory.";
                }
                else if(!string.IsNullOrWhiteSpace(PrevAccId) && PrevAccId == AccId)
                {
                    return "Cannot enter same account code.";
                }
                return null;
            });
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdClaims), () =>
            {
                // The `== true` test makes a null flags object, or a false flag, mean "not
                // required". Whitespace-only text counts as empty. The six rules below follow the
                // same pattern, each with its own flag.
                if (this.ApplicableAuxFlags?.AuxClaims == true && string.IsNullOrWhiteSpace(this.OrdClaims))
                {
                    return "Insurance claim is mandatory.";
                }
                return null;
            });

            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdSeasonal), () =>
            {
                if (this.ApplicableAuxFlags?.AuxSeasonal == true && string.IsNullOrWhiteSpace(this.OrdSeasonal))
                {
                    return "Seasonal is mandatory.";
                }
                return null;
            });
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdNationality), () =>
            {
                if (this.ApplicableAuxFlags?.AuxNationality == true && string.IsNullOrWhiteSpace(this.OrdNationality))
                {
                    return "Nationality is mandatory.";
                }
                return null;
            });

            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdRank), () =>
            {
                if (this.ApplicableAuxFlags?.AuxRank == true && string.IsNullOrWhiteSpace(this.OrdRank))
                {
                    return "Rank is mandatory.";
                }
                return null;
            });

            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdAuxvessel), () =>
            {
                if (this.ApplicableAuxFlags?.AuxVessel == true && string.IsNullOrWhiteSpace(this.OrdAuxvessel))
                {
                    return "Vessel is mandatory.";
                }
                return null;
            });

            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdAuxgen1), () =>
            {
                if (this.ApplicableAuxFlags?.AuxGeneral1 == true && string.IsNullOrWhiteSpace(this.OrdAuxgen1))
                {
                    return "General 1 is mandatory.";
                }
                return null;
            });

            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => OrdAuxgen3), () =>
            {
                if (this.ApplicableAuxFlags?.AuxGeneral3 == true && string.IsNullOrWhiteSpace(this.OrdAuxgen3))
                {
                    return "General 3 is mandatory.";
                }
                return null;
            });
        }

        private void OnInitialised()
        {
            this.AddValidationRules();            
        }
        /// <summary>
        /// Clearing the flags before base cleanup drops the wrapper's reference to them. It also
        /// leaves every conditional rule reading "not required".
        /// </summary>
        public override void Cleanup()
        {
            if (this.ApplicableAuxFlags != null)
            {
                this.ApplicableAuxFlags = null;
            }
            base.Cleanup();
        }
    }
}
