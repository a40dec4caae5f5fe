/*
 * Wraps a SewageTankDetailResponse entity as one editable row of a sewage tank table, where each
 * property reads and writes the entity and a few setters start cascades. Choosing a tank id looks
 * the tank up in SewageTanks and copies its capacity, name and type into the row. Changing the
 * discharge quantity recomputes the final quantity and then notifies the owner through
 * OnDischargeQtyChange. Every constructor registers validation rules that compare quantities,
 * rounded to two decimals, against each other and against the tank capacity. Until the owner sets
 * SewageTanks, a tank id change clears the tank details, and until it sets the delegates, no
 * duplicate check or callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SewageTankDetailResponseViewModel : BaseEntityWrapper<SewageTankDetailResponse>
    {
        /// <summary>
        /// Set by the owning list: tells whether another row already uses this row's tank id.
        /// </summary>
        public Func<SewageTankDetailResponseViewModel, bool> IsDuplicateTankIdExist;

        /// <summary>
        /// Invoked after each real change of DischargeQuantity, once FinalQuantity has been
        /// recomputed. When left null, nothing is called.
        /// </summary>
        public Action OnDischargeQtyChange;
        /// <summary>
        /// Backing list of known tanks that OnTankIdChanged searches by TankId.
        /// </summary>
        private List<SewageTankDetailResponse> _sewageTanks;
        private int _rowNumber;

        /// <summary>
        /// Each property below returns null (false for IsDeleted) when no entity is wrapped, and
        /// its setter ignores assignments while Entity is null. An equal value skips
        /// AddConditionalIsDirty and any hook, but PropertyChanged is still raised.
        /// </summary>
        public string EidId
        {
            get
            {
                return Entity != null ? Entity.EidId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EidId, value))
                    {
                        Entity.EidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EidId);
                }
            }
        }
        public string EnsId
        {
            get
            {
                return Entity != null ? Entity.EnsId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnsId, value))
                    {
                        Entity.EnsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnsId);
                }
            }
        }
        public string TankTypeId
        {
            get
            {
                return Entity != null ? Entity.TankTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankTypeId, value))
                    {
                        Entity.TankTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankTypeId);
                }
            }
        }
        public string TankType
        {
            get
            {
                return Entity != null ? Entity.TankType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankType, value))
                    {
                        Entity.TankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankType);
                }
            }
        }
        public string TankId
        {
            get
            {
                return Entity != null ? Entity.TankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                       
                        // Runs before the TankId notification, so the copied tank details are
                        // already in place when listeners see the new id.
                        OnTankIdChanged();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }
        public string TankName
        {
            get
            {
                return Entity != null ? Entity.TankName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankName);
                }
            }
        }
        public decimal? InitialQuantity
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InitialQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialQuantity, value))
                    {
                        Entity.InitialQuantity = value;
                        AddConditionalIsDirty();

                        // Partial method hook, reached only when the value really changes.
                        OnInitialQuantityChanged();
                    }
                    RaisePropertyChanged(() => InitialQuantity);
                }
            }
        }
        public decimal? DischargeQuantity
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.DischargeQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeQuantity, value))
                    {
                        Entity.DischargeQuantity = value;
                        AddConditionalIsDirty();
                        
                        // Recomputes FinalQuantity and fires OnDischargeQtyChange; an equal
                        // assignment does neither.
                        OnDischargeQuantityChanged();
                    }
                    RaisePropertyChanged(() => DischargeQuantity);
                }
            }
        }
        public decimal? FinalQuantity
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FinalQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinalQuantity, value))
                    {
                        Entity.FinalQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinalQuantity);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public decimal? TankCapacity
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.TankCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }

        public string SourceId 
        { 
            get
            { 
                return Entity != null ? Entity.SourceId : null; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
		}

        public string EalIdSourceType
        {
            get
            {
                return Entity != null ? Entity.EalIdSourceType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdSourceType, value))
                    {
                        Entity.EalIdSourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdSourceType);
                }
            }
        }


        /// <summary>
        /// The duplicate check only shows an error alert: the new id is kept and the tank details
        /// are still looked up. A matching SewageTanks entry supplies capacity, name, type and type
        /// id. For example, an entry with TankId T1 and capacity 50 sets TankCapacity to 50. With
        /// no list or no match, all four are cleared. Each assignment goes through its setter, so
        /// it marks dirty and raises its own change.
        /// </summary>
        private void OnTankIdChanged()
        {
            if (IsDuplicateTankIdExist != null)
            {
                if (IsDuplicateTankIdExist(this))
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Error, "Duplicate tank id exists.");
                }
            }
            if (SewageTanks != null && SewageTanks.Any(x => x.TankId == TankId))
            {
                // FirstOrDefault cannot return null here because Any has just found a match. If
                // ids repeat, the first matching entry wins.
                TankCapacity = SewageTanks.FirstOrDefault(x => x.TankId == TankId).TankCapacity;
                TankName = SewageTanks.FirstOrDefault(x => x.TankId == TankId).TankName;
                TankType = SewageTanks.FirstOrDefault(x => x.TankId == TankId).TankType;
                TankTypeId = SewageTanks.FirstOrDefault(x => x.TankId == TankId).TankTypeId;
            }
            else
            {
                TankCapacity = null;
                string noValue = null;
                TankTypeId = null;
                TankType = noValue;
                TankName = noValue;
            }
        }

        /// <summary>
        /// FinalQuantity is updated before the callback runs, so the listener reads the new value.
        /// </summary>
        private void OnDischargeQuantityChanged()
        {
            SetFinalROB();

            if(OnDischargeQtyChange != null)
            {
                OnDischargeQtyChange();
            }
        }

        /// <summary>
        /// Shared by all three constructors, so every instance gets the same validation rules.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // A blank or whitespace id reports the blank error first. Otherwise the owner's
            // duplicate delegate is consulted when it is set, and an empty message is returned
            // when neither case applies.
            AddPropertyValidation(() => TankId, () => string.IsNullOrWhiteSpace(TankId) ? string.Format("{0} cannot be blank", "Tank") : IsDuplicateTankIdExist != null && IsDuplicateTankIdExist(this) ? "Duplicate Tank id exists." : string.Empty);
            AddPropertyValidation(() => DischargeQuantity, () =>
            {
                // Null gives the blank error. Otherwise both quantities are rounded to two
                // decimals with Math.Round's default to-even rounding, so 0.004 becomes 0 and is
                // rejected as zero. A missing InitialQuantity counts as 0, so any nonzero
                // discharge then fails. For example, Initial 10.004 and Discharge 10.003 both
                // round to 10.00 and pass, while Discharge 10.006 rounds to 10.01 and is rejected
                // as greater.
                var DischargeMessage = DischargeQuantity.HasValue ? DischargeQuantity.HasValue && Math.Round(DischargeQuantity.Value, 2) == 0 ? string.Format("{0} cannot be zero.", "Discharge qty") : DischargeQuantity.HasValue && Math.Round(DischargeQuantity.Value, 2) > (InitialQuantity.HasValue ? Math.Round(InitialQuantity.Value, 2) : 0) ? "Discharge qty cannot be greater than Initial qty." : string.Empty : string.Format("{0} cannot be blank", "Discharge qty");
                return DischargeMessage;
            }); 
            AddPropertyValidation(() => InitialQuantity, () =>
            {
                // Same shape as the discharge rule, but bounded by TankCapacity. While no capacity
                // is set, it counts as 0, so any nonzero initial quantity fails; for example,
                // Initial 5 with a null capacity gives the greater-than-capacity error.
                var InitialMessage = InitialQuantity.HasValue ? InitialQuantity.HasValue && Math.Round(InitialQuantity.Value, 2) == 0 ? string.Format("{0} cannot be zero.", "Initial qty") : InitialQuantity.HasValue && Math.Round(InitialQuantity.Value, 2) > (TankCapacity.HasValue ? Math.Round(TankCapacity.Value, 2) : 0) ? "Initial qty cannot be greater than Tank capacity." : string.Empty : string.Format("{0} cannot be blank", "Initial qty");
                return InitialMessage;
            }); 
            AddPropertyValidation(() => FinalQuantity, () =>
            {
                // A final quantity of zero is accepted. It is only rejected when blank or above
                // the rounded capacity, and a null capacity is again treated as 0.
                return FinalQuantity.HasValue ? FinalQuantity.HasValue && Math.Round(FinalQuantity.Value, 2) > (TankCapacity.HasValue ? Math.Round(TankCapacity.Value, 2) : 0) ? "Final qty cannot be greater than Tank capacity." : string.Empty : string.Format("{0} cannot be blank", "Final qty");
            });
        }

        /// <summary>
        /// Final is Initial minus Discharge when both are set, otherwise Initial, or 0 when Initial
        /// is also null, so FinalQuantity is never null when the rounding line reads .Value. For
        /// example, Initial 12.345 and Discharge 2.3 give 10.045, which to-even rounding stores as
        /// 10.04. The setter runs twice, so a value that changes on rounding raises two
        /// notifications.
        /// </summary>
        public void SetFinalROB()
        {
            FinalQuantity = InitialQuantity != null && DischargeQuantity != null ? InitialQuantity - DischargeQuantity : InitialQuantity ?? 0;
            FinalQuantity = Math.Round(FinalQuantity.Value, 2);
        }

        partial void OnInitialQuantityChanged();

        /// <summary>
        /// Replacing the list raises a change but neither marks dirty nor re-runs the tank lookup,
        /// so existing tank details stay until TankId changes.
        /// </summary>
        public List<SewageTankDetailResponse> SewageTanks
        {
            get { return _sewageTanks; }
            set
            {
                _sewageTanks = value;
                RaisePropertyChanged(() => SewageTanks);
            }
        }

        /// <summary>
        /// Wraps a fresh, empty entity, forwarding isStartMarkingDirty to the base constructor with
        /// the other flags fixed to true.
        /// </summary>
        public SewageTankDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new SewageTankDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity using the base constructor's default flags.
        /// </summary>
        public SewageTankDetailResponseViewModel(SewageTankDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and forwards isNew to the base constructor.
        /// </summary>
        public SewageTankDetailResponseViewModel(SewageTankDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
