/*
 * Binds a TravelPortAgencyCostMain entity to the UI. Its properties read from and write to the
 * wrapped entity, mark the wrapper dirty on real changes and raise PropertyChanged. Equals matches
 * two wrappers by PacId alone. AddValidations registers per-property rules that require BtaId and
 * TpsShortCode to be filled and PacCost to be non-zero. The constructor calls OnInitialised right
 * after the base receives a new entity.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TravelPortAgencyCostMainViewModel : BaseEntityWrapper<TravelPortAgencyCostMain>
    {
        #region Public properties

        public bool IsDeleted
        {
            // A plain bool cannot be null, so without an entity the getter reports false rather
            // than null, and a set is ignored.
            get => Entity != null ? Entity.IsDeleted : false;
            set
            {
                if (Entity != null)
                {
                    // This two-argument Equals resolves to the static object.Equals, not to the
                    // one-argument overload below, because the argument counts differ.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string BtaId
        {
            get => Entity?.BtaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BtaId, value))
                    {
                        Entity.BtaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BtaId);
                }
            }
        }
        
        public string BtaTradingArea
        {
            get => Entity?.BtaTradingArea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BtaTradingArea, value))
                    {
                        Entity.BtaTradingArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BtaTradingArea);
                }
            }
        }
        
        public string CtsId
        {
            get => Entity?.CtsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsId, value))
                    {
                        Entity.CtsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsId);
                }
            }
        }
       
        public decimal? PacCost
        {
            get => Entity?.PacCost;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare numerically, so setting 10.00 over a stored 10.0
                    // counts as no change. No dirty mark is added and the entity keeps 10.0, yet
                    // PropertyChanged is still raised.
                    if (!Equals(Entity.PacCost, value))
                    {
                        Entity.PacCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PacCost);
                }
            }
        }
        
        public string PacId
        {
            get => Entity?.PacId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PacId, value))
                    {
                        Entity.PacId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PacId);
                }
            }
        }
        
        public string PacRemark
        {
            get => Entity?.PacRemark;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PacRemark, value))
                    {
                        Entity.PacRemark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PacRemark);
                }
            }
        }
        
        public string TpsShortCode
        {
            get => Entity?.TpsShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TpsShortCode, value))
                    {
                        Entity.TpsShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TpsShortCode);
                }
            }
        }
        
        public string TrhId
        {
            get => Entity?.TrhId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrhId, value))
                    {
                        Entity.TrhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrhId);
                }
            }
        }
        
        #endregion Public properties

        #region Constructors
        /// <summary>
        /// isStartMarkingDirty goes straight to the base together with a new entity; the other base
        /// arguments are fixed for this wrapper.
        /// </summary>
        public TravelPortAgencyCostMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TravelPortAgencyCostMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion Constructors
        #region Public methods

        /// <summary>
        /// Identity rests on PacId only. Two wrappers with different costs but the same PacId are
        /// equal, and so are two with a null PacId, since object.Equals treats null and null as
        /// equal. vm must not be null, because its PacId is read directly.
        /// </summary>
        public bool Equals(TravelPortAgencyCostMainViewModel vm)
        {
            return object.Equals(vm.PacId, PacId);
        }
        #endregion Public methods

        #region Private methods

        private void AddValidations()
        {
            // Each registration pairs a property with a rule that returns a message when the value
            // fails and string.Empty when it passes. This rule tests BtaId, and its message speaks
            // of the trading area; null, empty or whitespace-only values fail.
            AddPropertyValidation(() => BtaId, () =>
            {
                if (string.IsNullOrWhiteSpace(BtaId))
                {
                    return "Trading area is mandatory.";
                }
                else
                {
                    return string.Empty;
                }
            });

            // TpsShortCode follows the same blank test, so a value of only spaces fails just like
            // null.
            AddPropertyValidation(() => TpsShortCode, () =>
            {
                if (string.IsNullOrWhiteSpace(TpsShortCode))
                {
                    return "Scope is mandatory.";
                }
                else
                {
                    return string.Empty;
                }
            });

            // Null and zero fail alike: 0.00 equals 0 under decimal comparison, so it is rejected.
            // Values such as 0.01 and negative values such as -5 pass.
            AddPropertyValidation(() => PacCost, () =>
            {
                if (PacCost == null || PacCost == 0)
                {
                    return "Cost is mandatory.";
                }
                else
                {
                    return string.Empty;
                }
            });
        }
        #endregion Private methods


    }
}
