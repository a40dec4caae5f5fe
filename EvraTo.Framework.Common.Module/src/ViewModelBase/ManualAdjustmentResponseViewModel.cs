/*
 * Wraps a ManualAdjustmentResponse entity and passes each pay scale item field through to it.
 * Setters write to the entity, mark the wrapper dirty only on a real change and then raise a
 * change notification; when there is no entity they do nothing at all. The single constructor
 * requires an existing entity and leaves its new-or-existing handling to BaseEntityWrapper.
 */
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ManualAdjustmentResponseViewModel : BaseEntityWrapper<ManualAdjustmentResponse>
    {

        #region Public Properties

        /// <summary>
        /// The only non-nullable property here: it reads as 0 when Entity is null, while the string
        /// and bool? properties read as null.
        /// </summary>
        public int PsnPayAttribute
        {
            get => Entity?.PsnPayAttribute ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsnPayAttribute, value))
                {
                    Entity.PsnPayAttribute = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsnPayAttribute);
            }
        }

        public string PayScaleItemId
        {
            get => Entity?.PayScaleItemId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PayScaleItemId, value))
                {
                    Entity.PayScaleItemId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayScaleItemId);
            }
        }

        public string PayScaleItemType
        {
            get => Entity?.PayScaleItemType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PayScaleItemType, value))
                {
                    Entity.PayScaleItemType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayScaleItemType);
            }
        }

        public string PayScaleItemName
        {
            get => Entity?.PayScaleItemName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PayScaleItemName, value))
                {
                    Entity.PayScaleItemName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayScaleItemName);
            }
        }

        /// <summary>
        /// Three-state flag in which null, false and true are all distinct. Moving from null to
        /// false counts as a change and marks the wrapper dirty, while false to false does not.
        /// </summary>
        public bool? IsDeduction
        {
            get => Entity?.IsDeduction;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeduction, value))
                {
                    Entity.IsDeduction = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeduction);
            }
        }

        /// <summary>
        /// Same three-state handling as IsDeduction; a missing entity and an unset flag both read
        /// as null, so a bound control cannot tell them apart.
        /// </summary>
        public bool? IsMultiTransAllowed
        {
            get => Entity?.IsMultiTransAllowed;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsMultiTransAllowed, value))
                {
                    Entity.IsMultiTransAllowed = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsMultiTransAllowed);
            }
        }

        public string PayScaleItemAccountingName
        {
            get => Entity?.PayScaleItemAccountingName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PayScaleItemAccountingName, value))
                {
                    Entity.PayScaleItemAccountingName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayScaleItemAccountingName);
            }
        }


        #endregion


        /// <summary>
        /// Requires an entity and offers no parameterless or isNew overload, so whether the wrapper
        /// counts as new is left to the base two-argument constructor.
        /// </summary>
        public ManualAdjustmentResponseViewModel(ManualAdjustmentResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
