/*
 * Wraps one waste tank detail entry for data binding, pairing a tank's fields with a parallel set
 * of To fields and three quantities. Every property reads from the wrapped entity and, on
 * assignment, writes to it, marks the wrapper dirty on a real change and raises a change
 * notification. The quantity setters also call partial hooks. UpdateDischargeQuantity and
 * UpdateInitialQuantity derive FinalQty as InitialQty plus DischargeQty times the integer factor
 * from GetQuantityCalculation, and write it back through the FinalQty setter. CreateValidations
 * registers per-property rules that keep each quantity between zero and TankCapacity, and uses the
 * factor's sign and HideInitialQuantityColumn to pick messages.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WasteTankDetailsResponseViewModel : BaseEntityWrapper<WasteTankDetailsResponse>
    {
        /// <summary>
        /// Empty here, so calling it has no effect unless a derived class overrides it.
        /// </summary>
        protected virtual void UpdateFinalQuantity()
        {
        }

        /// <summary>
        /// Optional callback fired from RaiseOnInitialiQuantityValueChanged; left null, nothing is
        /// called.
        /// </summary>
        public Action OnInitialiQuantityValueChanged = null;
        /// <summary>
        /// Public field, not a property, so changes to it raise no notification and bindings will
        /// not see them.
        /// </summary>
        public Int32 QuantityCalculation;
        /// <summary>
        /// When true, a blank initial quantity is accepted even if a discharge quantity is entered.
        /// </summary>
        public Boolean HideInitialQuantityColumn = false;
        public string EidId
        {
            // Reads null without an entity, which a binding shows the same as an entity whose
            // EidId is null.
            get => Entity == null ? null : Entity.EidId;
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
        public string EnhId
        {
            get => Entity == null ? null : Entity.EnhId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnhId, value))
                    {
                        Entity.EnhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnhId);
                }
            }
        }
        /// <summary>
        /// SourceId and SourceType are plain pass-through values; neither the quantity calculation
        /// nor any validation rule here reads them.
        /// </summary>
        public string SourceId
        {
            get => Entity == null ? null : Entity.SourceId;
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
        public string SourceType
        {
            get => Entity == null ? null : Entity.SourceType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceType, value))
                    {
                        Entity.SourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceType);
                }
            }
        }
        public string TankTypeId
        {
            get => Entity == null ? null : Entity.TankTypeId;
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
        /// <summary>
        /// The To fields mirror the tank fields one for one but are stored separately on the
        /// entity; nothing here keeps them in step with TankTypeId, TankType, TankId, TankName or
        /// TankCapacity.
        /// </summary>
        public string ToTankTypeId
        {
            get => Entity == null ? null : Entity.ToTankTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankTypeId, value))
                    {
                        Entity.ToTankTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToTankTypeId);
                }
            }
        }
        public string TankType
        {
            get => Entity == null ? null : Entity.TankType;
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
        public string ToTankType
        {
            get => Entity == null ? null : Entity.ToTankType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankType, value))
                    {
                        Entity.ToTankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToTankType);
                }
            }
        }
        public string TankId
        {
            get => Entity == null ? null : Entity.TankId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }
        public string ToTankId
        {
            get => Entity == null ? null : Entity.ToTankId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankId, value))
                    {
                        Entity.ToTankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToTankId);
                }
            }
        }
        public string TankName
        {
            get => Entity == null ? null : Entity.TankName;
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
        public string ToTankName
        {
            get => Entity == null ? null : Entity.ToTankName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankName, value))
                    {
                        Entity.ToTankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToTankName);
                }
            }
        }
        /// <summary>
        /// PreviousROB and CurrentROB are only stored and notified; neither the quantity
        /// calculation nor any validation in this class reads them.
        /// </summary>
        public Decimal? PreviousROB
        {
            get => Entity == null ? null : Entity.PreviousROB;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousROB, value))
                    {
                        Entity.PreviousROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousROB);
                }
            }
        }
        public Decimal? CurrentROB
        {
            get => Entity == null ? null : Entity.CurrentROB;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentROB, value))
                    {
                        Entity.CurrentROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentROB);
                }
            }
        }
        /// <summary>
        /// A real change also runs OnInitialQtyChanged after the dirty flag is set and before the
        /// notification.
        /// </summary>
        public Decimal? InitialQty
        {
            get => Entity == null ? null : Entity.InitialQty;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 10.0 with 10.00 counts as no
                    // change: the entity keeps 10.0, the wrapper is not marked dirty and
                    // OnInitialQtyChanged does not run, though the notification still fires.
                    if (!object.Equals(Entity.InitialQty, value))
                    {
                        Entity.InitialQty = value;
                        AddConditionalIsDirty();
                        // Runs before InitialQty's own change notification, so any dependent value
                        // it sets is announced first.
                        OnInitialQtyChanged();
                    }
                    RaisePropertyChanged(() => InitialQty);
                }
            }
        }
        public Decimal? DischargeQty
        {
            get => Entity == null ? null : Entity.DischargeQty;
            set
            {
                if (Entity != null)
                {
                    // The hook only runs when the value differs, so re-entering the same discharge
                    // never recomputes anything through it.
                    if (!object.Equals(Entity.DischargeQty, value))
                    {
                        Entity.DischargeQty = value;
                        AddConditionalIsDirty();
                        // Runs before DischargeQty's own change notification, so the view may see
                        // the new final quantity before the new discharge.
                        OnDischargeQtyChanged();
                    }
                    RaisePropertyChanged(() => DischargeQty);
                }
            }
        }
        public Decimal? FinalQty
        {
            get => Entity == null ? null : Entity.FinalQty;
            set
            {
                if (Entity != null)
                {
                    // When UpdateDischargeQuantity or UpdateInitialQuantity assigns a result equal
                    // to the current final quantity, this branch is skipped and only the
                    // notification is raised.
                    if (!object.Equals(Entity.FinalQty, value))
                    {
                        Entity.FinalQty = value;
                        AddConditionalIsDirty();
                        // Runs before FinalQty's own notification; setting FinalQty from inside
                        // this hook with a different value would re-enter the setter.
                        OnFinalQtyChanged();
                    }
                    RaisePropertyChanged(() => FinalQty);
                }
            }
        }
        public Boolean IsDeleted
        {
            // Reads false without an entity, so a binding cannot tell a missing entity from one
            // that is not deleted.
            get => Entity == null ? false : Entity.IsDeleted;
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
        public Decimal? TankCapacity
        {
            get => Entity == null ? null : Entity.TankCapacity;
            set
            {
                if (Entity != null)
                {
                    // Changing the capacity re-runs nothing here; the quantity rules compare
                    // against whatever TankCapacity holds when they are evaluated.
                    if (!object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }
        /// <summary>
        /// ToTankCapacity is only stored; every capacity check in this class uses TankCapacity.
        /// </summary>
        public Decimal? ToTankCapacity
        {
            get => Entity == null ? null : Entity.ToTankCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankCapacity, value))
                    {
                        Entity.ToTankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToTankCapacity);
                }
            }
        }
        /// <summary>
        /// Nullable, unlike IsDeleted, so a missing entity reads as null here.
        /// </summary>
        public Boolean? VtaDeleted
        {
            get => Entity == null ? null : Entity.VtaDeleted;
            set
            {
                if (Entity != null)
                {
                    // Compared with object.Equals, so changing null to false counts as a change
                    // and marks the wrapper dirty.
                    if (!object.Equals(Entity.VtaDeleted, value))
                    {
                        Entity.VtaDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtaDeleted);
                }
            }
        }
        public string EalIdMethodType
        {
            get => Entity == null ? null : Entity.EalIdMethodType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdMethodType, value))
                    {
                        Entity.EalIdMethodType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdMethodType);
                }
            }
        }
        public Boolean IsCleanedTank
        {
            // Reads false without an entity, and like IsDeleted it is not consulted by any rule in
            // this class.
            get => Entity == null ? false : Entity.IsCleanedTank;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCleanedTank, value))
                    {
                        Entity.IsCleanedTank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCleanedTank);
                }
            }
        }
        /// <summary>
        /// Each rule returns an empty string when valid; checks run in order and the first failing
        /// one gives the message.
        /// </summary>
        protected virtual void CreateValidations()
        {
            // Example with capacity 100: initial 120 gives the greater-than-capacity message,
            // initial 80 passes, and a blank initial with discharge 30 gives the blank message
            // unless HideInitialQuantityColumn is true.
            AddPropertyValidation(() => InitialQty, () =>
            {
                // A negative value is reported before the capacity check, so -1 always shows the
                // less-than-zero message.
                if (InitialQty.HasValue)
                {
                    if (InitialQty.GetValueOrDefault() < 0M && InitialQty.HasValue)
                    {
                        return "Initial quantity cannot be less than zero.";
                    }
                    // The capacity check is skipped when capacity is null, unlike the current ROB
                    // rule in the ROB view model.
                    if (InitialQty.GetValueOrDefault() > TankCapacity.GetValueOrDefault() && (InitialQty.HasValue && TankCapacity.HasValue))
                    {
                        return "Initial quantity cannot be greater than tank capacity.";
                    }
                }
                else if (!HideInitialQuantityColumn && DischargeQty.HasValue)
                {
                    // A blank initial with a blank discharge passes, so an untouched row reports
                    // no error on this property.
                    return "Initial quantity cannot be blank.";
                }
                return string.Empty;
            });
            // The discharge rule mirrors the initial one, and the two blank checks point at each
            // other, so filling in only one of the two quantities flags the other as blank.
            AddPropertyValidation(() => DischargeQty, () =>
            {
                if (DischargeQty.HasValue)
                {
                    // A factor of zero or below picks the discharge wording; for example, factor 1
                    // with discharge -5 reports a loading, while factor 0 or -1 reports a
                    // discharge.
                    if (DischargeQty.GetValueOrDefault() < 0M && DischargeQty.HasValue)
                    {
                        // A positive calculation factor means the quantity is a loading, so only
                        // the wording changes; the limits are the same.
                        return GetQuantityCalculation() > 0 ? "Loading quantity cannot be less than zero." : "Discharge quantity cannot be less than zero.";
                    }
                    // Discharge or loading is compared with the whole capacity, not with the room
                    // left or the initial quantity.
                    if (DischargeQty.GetValueOrDefault() > TankCapacity.GetValueOrDefault() && (DischargeQty.HasValue && TankCapacity.HasValue))
                    {
                        // A null capacity skips this check entirely, so any non-negative discharge
                        // passes; capacity 0 is a real limit, and a discharge of 1 then fails.
                        return GetQuantityCalculation() > 0 ? "Loading quantity cannot be greater than tank capacity." : "Discharge quantity cannot be greater than tank capacity.";
                    }
                }
                else if (InitialQty.HasValue)
                {
                    // With initial 50 and discharge blank, this message appears on DischargeQty
                    // while InitialQty itself passes, since its blank check only looks at the
                    // discharge.
                    return GetQuantityCalculation() > 0 ? "Loading quantity cannot be blank." : "Discharge quantity cannot be blank.";
                }
                return string.Empty;
            });
            // Example with capacity 120: initial 100, discharge 30 and factor 1 give final 130 and
            // the greater-than-capacity message; factor -1 with discharge 150 gives final -50 and
            // the less-than-zero message, while the discharge itself is flagged as over capacity.
            AddPropertyValidation(() => FinalQty, () =>
            {
                // There is no blank check here because the final quantity is derived from the
                // other two.
                if (FinalQty.HasValue)
                {
                    // These checks run on the stored value, so a final quantity set directly
                    // through FinalQty is validated the same way as one computed by the update
                    // methods.
                    if (FinalQty.GetValueOrDefault() < 0M && FinalQty.HasValue)
                    {
                        return "Final quantity cannot be less than zero.";
                    }
                    if (FinalQty.GetValueOrDefault() > TankCapacity.GetValueOrDefault() && (FinalQty.HasValue && TankCapacity.HasValue))
                    {
                        return "Final quantity cannot be greater than tank capacity.";
                    }
                }
                return string.Empty;
            });
        }
        /// <summary>
        /// Sets the final quantity to initial + discharge × factor, where the factor's sign decides
        /// adding or removing; e.g. initial 100, discharge 30, factor -1 gives 70, and factor 1
        /// gives 130.
        /// </summary>
        protected virtual void UpdateDischargeQuantity()
        {
            if (DischargeQty.HasValue && InitialQty.HasValue)
            {
                // Each property read goes through the entity-null check in its getter, and copying
                // to locals reads each one once.
                var initialQty = InitialQty;
                Decimal? dischargeQty = DischargeQty;
                // The integer factor is used as given, so a factor of 0 makes the final quantity
                // equal the initial one.
                Decimal factor = GetQuantityCalculation();
                // The factor is not limited to 1 or -1; factor -2 turns discharge 30 into -60, so
                // initial 100 ends at 40.
                Decimal? signedDischarge = dischargeQty.HasValue ? dischargeQty.GetValueOrDefault() * factor : null;
                // Both HasValue tests always pass in this branch, so finalQty is never null here.
                Decimal? finalQty = initialQty.HasValue && signedDischarge.HasValue ? initialQty.GetValueOrDefault() + signedDischarge.GetValueOrDefault() : null;
                // Assigning through the property marks the entry dirty and raises the change
                // notification, and it also runs OnFinalQtyChanged.
                FinalQty = finalQty;
            }
            else
            {
                // With only the initial quantity present the final equals it (initial 100 with a
                // blank discharge gives 100); with a blank initial the final becomes null even
                // when a discharge is entered.
                Decimal? finalQty = InitialQty.HasValue ? InitialQty.Value : null;
                FinalQty = finalQty;
            }
        }
        /// <summary>
        /// Performs the same calculation as UpdateDischargeQuantity, so a change in either input
        /// gives the same final quantity.
        /// </summary>
        protected virtual void UpdateInitialQuantity()
        {
            // The body is identical to UpdateDischargeQuantity, so changing one without the other
            // would make the final quantity depend on which input was edited last.
            if (DischargeQty.HasValue && InitialQty.HasValue)
            {
                var initialQty = InitialQty;
                Decimal? dischargeQty = DischargeQty;
                Decimal factor = GetQuantityCalculation();
                Decimal? signedDischarge = dischargeQty.HasValue ? dischargeQty.GetValueOrDefault() * factor : null;
                Decimal? finalQty = initialQty.HasValue && signedDischarge.HasValue ? initialQty.GetValueOrDefault() + signedDischarge.GetValueOrDefault() : null;
                FinalQty = finalQty;
            }
            else
            {
                Decimal? finalQty = InitialQty.HasValue ? InitialQty.Value : null;
                FinalQty = finalQty;
            }
        }
        /// <summary>
        /// Gives callers a single place to fire the initial-quantity callback, and does nothing
        /// while it is unset.
        /// </summary>
        private void RaiseOnInitialiQuantityValueChanged()
        {
            if (OnInitialiQuantityValueChanged != null)
            {
                // The callback runs synchronously on the caller's thread, and any exception it
                // throws propagates out of this method.
                OnInitialiQuantityValueChanged();
            }
        }
        /// <summary>
        /// These are declaring partial methods: when no implementing declaration exists, C# removes
        /// the calls, so the three setter hooks then do nothing and FinalQty is not recomputed when
        /// InitialQty or DischargeQty change.
        /// </summary>
        partial void OnInitialQtyChanged();
        partial void OnDischargeQtyChanged();
        partial void OnFinalQtyChanged();

        /// <summary>
        /// The factor that turns the entered quantity into a change of the tank's content: positive for
        /// a loading, negative for a discharge.
        /// </summary>
        protected virtual int GetQuantityCalculation()
        {
            // The default returns the QuantityCalculation field, which is 0 until assigned; with
            // that value the blank, negative and capacity messages all take the discharge wording.
            return QuantityCalculation;
        }

        /// <summary>
        /// Neither constructor calls CreateValidations or assigns QuantityCalculation; both only
        /// forward their arguments to the base wrapper.
        /// </summary>
        public WasteTankDetailsResponseViewModel(WasteTankDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public WasteTankDetailsResponseViewModel(WasteTankDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
