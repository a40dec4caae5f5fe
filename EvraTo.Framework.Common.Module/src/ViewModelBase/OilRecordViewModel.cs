/*
 * Wraps an OilRecord entity for binding. Its properties read from the entity and write back to it
 * only when a value actually changes; a real change marks the record dirty, and every write that
 * reaches an entity raises a change notification. RemainingQuantity is computed from the initial
 * and discharged quantities, subtracting or adding them according to the AddDischargeQty delegate.
 * Both constructors register validation rules for the waste type and the three quantity fields.
 * Whether the quantity rules apply is decided on each run by owner-supplied delegates. Changing
 * WasteTypeCode fires WasteTypeCodeChanged, and assigning a WasteTypeLookup copies its identifier
 * into WasteTypeCodeId.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;

    using EvraTo.DataServices.Shared.Contracts.Common;

    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class OilRecordViewModel : BaseEntityWrapper<OilRecord>
    {

        #region Private fields
        /// <summary>
        /// Backing field for WasteTypeLookup; the entity itself keeps only the identifier, through
        /// WasteTypeCodeId.
        /// </summary>
        private Lookup _wasteTypeLookup;
        /// <summary>
        /// Backing field for WasteTypeResponse; it lives only on this view model and is never
        /// written to the entity.
        /// </summary>
        private MachineryWasteTypeResponse _wasteTypeResponse;
        /// <summary>
        /// Switch read by the WasteTypeCodeId validation rule each time that rule runs; false
        /// unless the owner sets it.
        /// </summary>
        private bool _isWasteTypeCodeNotToBeValidate;
        #endregion
        #region Events
        /// <summary>
        /// Raised only from the WasteTypeCode setter on an actual change, not from WasteTypeCodeId
        /// or WasteTypeLookup.
        /// </summary>
        public event EventHandler WasteTypeCodeChanged;
        #endregion
        #region Own properties
        /// <summary>
        /// Gets or sets the discharged quantity.
        /// </summary>
        /// <value>
        /// The discharged quantity.
        /// </value>
        public decimal? DischargedQuantity
        {
            // Null-conditional read, so with no entity the quantity reads as null instead of
            // throwing.
            get { return Entity?.DischargedQuantity; }
            set
            {
                // With no entity the assignment is ignored and no notification is raised.
                if (Entity != null)
                {
                    // Equals on boxed decimal? values treats two nulls as equal, and also decimals
                    // of equal value such as 1.0 and 1.00, so those writes neither mark the record
                    // dirty nor refresh dependents.
                    if (!Equals(Entity.DischargedQuantity, value))
                    {
                        Entity.DischargedQuantity = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so listeners that read
                        // RemainingQuantity see the new discharged amount.
                        OnDischargedQuantityChanged();
                    }
                    // Raised even when the value is unchanged, so a binding that pushes the same
                    // value still gets a notification.
                    RaisePropertyChanged(() => DischargedQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the initial quantity.
        /// </summary>
        /// <value>
        /// The initial quantity.
        /// </value>
        public decimal? InitialQuantity
        {
            get { return Entity?.InitialQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitialQuantity, value))
                    {
                        Entity.InitialQuantity = value;
                        AddConditionalIsDirty();
                        // Refreshes RemainingQuantity and EstDischargeQuantity, whose values or
                        // rules depend on the initial amount.
                        OnInitialQuantityChanged();
                    }
                    RaisePropertyChanged(() => InitialQuantity);
                }
            }
        }

        /// <summary>
        /// Gets the remaining quantity.
        /// </summary>
        /// <value>
        /// The remaining quantity.
        /// </value>
        public decimal? RemainingQuantity
        {
            // No backing store: the value is recomputed from the two entity quantities on every
            // read.
            get
            {
                // In subtract mode, a discharge larger than the initial amount gives null instead
                // of a negative value, e.g. 10 - 4 = 6 but 4 - 10 = null. In add mode the amounts
                // are summed, e.g. 10 + 4 = 14. Either null input gives null.
                return DischargeQtyToSubtract
                    ? InitialQuantity >= DischargedQuantity ? InitialQuantity - DischargedQuantity : null
                    : InitialQuantity + DischargedQuantity;
            }
        }
        #endregion

        #region Own Reference Property - Name Display
        /// <summary>
        /// Computed on each read with no setter; the officer setters raise changes only under their
        /// own names.
        /// </summary>
        public string OfficerFullName
        {
            get
            {
                // Without an officer id no name is produced, even if first or last names are
                // stored.
                if (!string.IsNullOrWhiteSpace(OfficerId))
                {
                    var validFirstName = !string.IsNullOrWhiteSpace(OfficerFirstName);
                    var validLastName = !string.IsNullOrWhiteSpace(OfficerLastName);

                    if (validFirstName && validLastName)
                    {
                        // Both parts present gives first name, comma, last name, e.g. "Ann" and
                        // "Lee" give "Ann, Lee".
                        return OfficerFirstName + ", " + OfficerLastName;
                    }
                    // Only one part present: it is returned alone with no separator.
                    if (validFirstName)
                    {
                        return OfficerFirstName;
                    }
                    if (validLastName)
                    {
                        return OfficerLastName;
                    }
                }
                // Reached when the id is blank or when both name parts are blank.
                return null;
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Read by RemainingQuantity and by the InitialQuantity and EstDischargeQuantity rules, so
        /// this one mode switches both the arithmetic and the validation.
        /// </summary>
        public bool DischargeQtyToSubtract
        {
            get
            {
                // With no AddDischargeQty delegate set, discharges are subtracted by default; only
                // a delegate that returns true switches to adding.
                return AddDischargeQty == null || (AddDischargeQty != null && (!AddDischargeQty()));
            }
        }
        #endregion Methods
        #region GETTER-SETTER
        /// <summary>
        /// Public fields, not properties: assigning them raises no change notification, and they
        /// are only consulted when a rule or property that reads them runs.
        /// </summary>
        public Func<bool> ValidateEstDischargeQuantity = null;
        public Func<bool> ValidateDischargeQuantity = null;
        /// <summary>
        /// Called on every read of DischargeQtyToSubtract, and so on every RemainingQuantity read
        /// and quantity rule run; a true result means discharges are added.
        /// </summary>
        public Func<bool> AddDischargeQty = null;
        #endregion

        #region EventMethod
        /// <summary>
        /// Wraps an existing record; the third base argument is false here and true in the
        /// new-record constructor.
        /// </summary>
        public OilRecordViewModel(OilRecord entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the rules are registered once the entity is in
            // place.
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty OilRecord instead of a supplied one.
        /// </summary>
        public OilRecordViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OilRecord(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion EventMethod

        #region PrivateMemberFunction
        /// <summary>
        /// Called when [waste type code changed].
        /// </summary>
        private void OnWasteTypeCodeChanged()
        {
            // Null-conditional invoke, so nothing happens with no subscribers; no data is passed,
            // and listeners read WasteTypeCode themselves.
            WasteTypeCodeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when [discharged quantity changed].
        /// </summary>
        private void OnDischargedQuantityChanged()
        {
            // RemainingQuantity has no setter of its own, so every input it depends on must raise
            // its change here. The other names are raised again so that their validation messages
            // refresh.
            RaisePropertyChanged(() => RemainingQuantity);
            RaisePropertyChanged(() => InitialQuantity);
            RaisePropertyChanged(() => EstDischargeQuantity);
            // IncineratedQuantity is refreshed on discharged changes only, not from
            // OnInitialQuantityChanged.
            RaisePropertyChanged(() => IncineratedQuantity);
        }

        /// <summary>
        /// Called when [initial quantity changed].
        /// </summary>
        private void OnInitialQuantityChanged()
        {
            // DischargedQuantity is not re-raised here because its rule never compares against the
            // initial amount.
            RaisePropertyChanged(() => this.RemainingQuantity); 
            RaisePropertyChanged(() => this.EstDischargeQuantity);
        }

        private void OnInitialised()
        {
            // Validation is the only setup step; the rules read the current entity values and
            // delegates each time they run, not at registration.
            AddValidation();
        }

        /// <summary>
        /// Adds the validation.
        /// </summary>
        private void AddValidation()
        {
            // Each rule returns a message on failure and null on success; checks run top to
            // bottom, so the first failing condition supplies the message.
            this.AddPropertyValidation(() => this.WasteTypeCodeId,
              () =>
              {
                  // A blank waste type passes when IsWasteTypeCodeNotToBeValidate is set.
                  if (string.IsNullOrWhiteSpace(this.WasteTypeCodeId) && !IsWasteTypeCodeNotToBeValidate)
                  {
                      return "Waste type cannot be blank";
                  }
                  return null;
              });
            this.AddPropertyValidation(() => this.InitialQuantity,
              () =>
              {
                  // With the switch off, the initial quantity passes whatever its value, including
                  // null.
                  if (IsEstDischargeQuantityNeedToValidate)
                  {
                      if (this.InitialQuantity == null)
                      {
                          return "Required quantity cannot be blank.";
                      }
                      // The zero and less-than-discharged checks apply only in subtract mode; when
                      // adding, a zero starting amount is accepted.
                      if (this.InitialQuantity <= 0 && DischargeQtyToSubtract)
                      {
                          return "Quantity required should be greater than zero.";
                      }
                      // Lifted comparisons with a null DischargedQuantity are false, so a blank
                      // discharge never triggers this; e.g. 5 < 8 fails, 8 against null passes.
                      if (this.InitialQuantity < this.DischargedQuantity && DischargeQtyToSubtract)
                      {
                          return "Initial quantity cannot be less than discharge quantity.";
                      }
                      // The 999999.000 upper limit is shared by all quantity fields.
                      if (this.InitialQuantity > 999999.000M)
                      {
                          // The limit appears both in the test above and as text here, so changing
                          // it means changing both.
                          return string.Format("Quantity required cannot be greater than {0}", "999999.000");
                      }
                  }
                  return null;
              });
            this.AddPropertyValidation(() => this.EstDischargeQuantity,
                () =>
                {
                    // Same switch as the InitialQuantity rule, so the two fields are checked or
                    // skipped together.
                    if (IsEstDischargeQuantityNeedToValidate)
                    {
                        if (this.EstDischargeQuantity == null)
                        {
                            return "Required quantity cannot be blank.";
                        }
                        if (this.EstDischargeQuantity <= 0)
                        {
                            return "Quantity required should be greater than zero.";
                        }
                        // An estimate may exceed the initial quantity only when discharges are
                        // added rather than subtracted.
                        if (this.EstDischargeQuantity > this.InitialQuantity && DischargeQtyToSubtract)
                        {
                            // Equal values pass, e.g. an estimate of 10 against an initial 10 is
                            // accepted but 10.5 is not; a null initial quantity makes the
                            // comparison false and the check passes.
                            return "Discharge quantity cannot be more than initial quantity.";
                        }
                        if (this.EstDischargeQuantity > 999999.000M)
                        {
                            return string.Format("Quantity required cannot be greater than {0}", "999999.000");
                        }
                    }
                    return null;
                });
            this.AddPropertyValidation(() => this.DischargedQuantity,
                () =>
                {
                    // The discharged quantity has its own switch, separate from the one for the
                    // initial and estimated quantities, so it can be required on its own.
                    if (IsDischargeQuantityNeedToValidate)
                    {
                        // Only blank, zero or negative, and the upper limit are checked; the
                        // comparison with the initial amount lives in the InitialQuantity rule.
                        if (this.DischargedQuantity == null)
                        {
                            return "Required quantity cannot be blank.";
                        }
                        if (this.DischargedQuantity <= 0)
                        {
                            return "Quantity required should be greater than zero.";
                        }
                        if (this.DischargedQuantity > 999999.000M)
                        {
                            return string.Format("Quantity required cannot be greater than {0}", "999999.000");
                        }
                    }
                    return null;
                });
        }
        #endregion PrivateMemberFunction
        #region Cleanup methods
        /// <summary>
        /// Clean up all the object/object that were created during the lifecycle of the ViewModel.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the event subscribers and delegates releases the objects they capture
            // before base cleanup runs.
            if (WasteTypeCodeChanged != null)
            {
                // Setting the event field to null drops every handler at once, so subscribers do
                // not need to unsubscribe one by one.
                WasteTypeCodeChanged = null;
            }
            if (WasteTypeLookup != null)
            {
                // Goes through the property setter, so a change is raised; WasteTypeCodeId keeps
                // its value because the setter copies only non-null lookups.
                WasteTypeLookup = null;
            }
            if (WasteTypeResponse != null)
            {
                WasteTypeResponse = null;
            }
            if (ValidateDischargeQuantity != null)
            {
                ValidateDischargeQuantity = null;
            }
            if (ValidateEstDischargeQuantity != null)
            {
                ValidateEstDischargeQuantity = null;
            }
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Assigning a lookup writes its Identifier into WasteTypeCodeId, which marks the record
        /// dirty only if the id differs; the other waste type fields are left untouched.
        /// </summary>
        public Lookup WasteTypeLookup
        {
            get { return _wasteTypeLookup; }
            set
            {
                // No equality check, so every assignment raises a change, even for the same
                // object.
                _wasteTypeLookup = value;
                RaisePropertyChanged(() => WasteTypeLookup);
                // A null lookup clears only the selection; the stored code id keeps its last
                // value.
                if (value != null)
                {
                    WasteTypeCodeId = value.Identifier;
                }
            }
        }

        public MachineryWasteTypeResponse WasteTypeResponse
        {
            get { return _wasteTypeResponse; }
            set
            {
                _wasteTypeResponse = value;
                // No dirty marking, since the response is not part of the entity.
                RaisePropertyChanged(() => WasteTypeResponse);
            }
        }

        public bool IsWasteTypeCodeNotToBeValidate
        {
            get { return _isWasteTypeCodeNotToBeValidate; }
            set
            {
                _isWasteTypeCodeNotToBeValidate = value;
                RaisePropertyChanged(() => IsWasteTypeCodeNotToBeValidate);
            }
        }

        public string WasteTypeCodeId
        {
            // Same entity-guarded pattern as the other entity-backed properties: null read with no
            // entity, ignored write, dirty mark only on an actual change.
            get { return Entity == null ? default(string) : Entity.WasteTypeCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeCodeId, value))
                    {
                        Entity.WasteTypeCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeCodeId);
                }
            }
        }

        /// <summary>
        /// Checked against InitialQuantity, yet changing it raises nothing for InitialQuantity or
        /// RemainingQuantity, and RemainingQuantity does not use it.
        /// </summary>
        public decimal? EstDischargeQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.EstDischargeQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstDischargeQuantity, value))
                    {
                        Entity.EstDischargeQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstDischargeQuantity);
                }
            }
        }

        /// <summary>
        /// Not used by any validation rule or by RemainingQuantity; it is only re-raised when the
        /// discharged quantity changes.
        /// </summary>
        public decimal? IncineratedQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.IncineratedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncineratedQuantity, value))
                    {
                        Entity.IncineratedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncineratedQuantity);
                }
            }
        }

        /// <summary>
        /// Read by OfficerFullName, where a blank id hides the name entirely.
        /// </summary>
        public string OfficerId
        {
            get { return Entity == null ? default(string) : Entity.OfficerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficerId, value))
                    {
                        Entity.OfficerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficerId);
                }
            }
        }

        public string OfficerFirstName
        {
            get { return Entity == null ? default(string) : Entity.OfficerFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficerFirstName, value))
                    {
                        Entity.OfficerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficerFirstName);
                }
            }
        }

        public string OfficerLastName
        {
            get { return Entity == null ? default(string) : Entity.OfficerLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficerLastName, value))
                    {
                        Entity.OfficerLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficerLastName);
                }
            }
        }

        /// <summary>
        /// The owner decides through ValidateEstDischargeQuantity whether the estimated and
        /// initial quantities are checked; with no delegate they are not.
        /// </summary>
        public bool IsEstDischargeQuantityNeedToValidate
        {
            // Short-circuits so an unset delegate is never called; a set delegate is called on
            // every read.
            get { return ValidateEstDischargeQuantity != null && ValidateEstDischargeQuantity(); }
        }

        /// <summary>
        /// The owner decides through ValidateDischargeQuantity whether the discharged quantity is
        /// checked; with no delegate it is not.
        /// </summary>
        public bool IsDischargeQuantityNeedToValidate
        {
            // Read on each run of the DischargedQuantity rule only, independent of the estimate
            // switch.
            get { return ValidateDischargeQuantity != null && ValidateDischargeQuantity(); }
        }
        public string BerthName
        {
            get { return Entity == null ? default(string) : Entity.BerthName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthName, value))
                    {
                        Entity.BerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthName);
                }
            }
        }

        /// <summary>
        /// The only entity setter that raises an extra event, after the entity is updated and
        /// marked dirty and before its own notification.
        /// </summary>
        public string WasteTypeCode
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeCode, value))
                    {
                        Entity.WasteTypeCode = value;
                        AddConditionalIsDirty();
                        // Fired only on an actual change, so reassigning the same code does not
                        // notify listeners.
                        OnWasteTypeCodeChanged();
                    }
                    RaisePropertyChanged(() => WasteTypeCode);
                }
            }
        }

        public string WasteTypeDescription
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeDescription, value))
                    {
                        Entity.WasteTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeDescription);
                }
            }
        }

        /// <summary>
        /// The sub-item fields are independent pass-throughs; none is validated or tied to
        /// WasteTypeCodeId here.
        /// </summary>
        public string WasteTypeSubItemCode
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeSubItemCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemCode, value))
                    {
                        Entity.WasteTypeSubItemCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeSubItemCode);
                }
            }
        }

        public string WasteTypeSubItemDescription
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeSubItemDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemDescription, value))
                    {
                        Entity.WasteTypeSubItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeSubItemDescription);
                }
            }
        }

        public string WasteTypeSubItemId
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeSubItemId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemId, value))
                    {
                        Entity.WasteTypeSubItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeSubItemId);
                }
            }
        }

        public string WasteTypeSubItemOptionType
        {
            get { return Entity == null ? default(string) : Entity.WasteTypeSubItemOptionType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteTypeSubItemOptionType, value))
                    {
                        Entity.WasteTypeSubItemOptionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeSubItemOptionType);
                }
            }
        }
    }
}
