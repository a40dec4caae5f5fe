/*
 * Wraps a waste-detail entity for editing on a notification form. Each stored property reads and
 * writes through Entity. It marks the record dirty only on a real change and raises
 * property-changed on every set while an entity exists. Quantity setters round input to two
 * decimals before comparing. Changing Marpol or the discharge type clears all four quantities
 * through their own setters, so each clear raises its own events. Validation rules registered at
 * construction switch between port rules (estimated and planned volume) and retained rules (ROB
 * and capacity) according to DischargeToPort. Duplicate discharge types are judged by the owner
 * through a delegate, and Cleanup detaches that delegate and every event.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Windows;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using static Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

    public partial class AdvancedNotificationWasteDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationWasteDetails>
    {
        /// <summary>
        /// Set by the owner, which receives this row and returns true when another row already uses
        /// the same discharge type; it is read only by IsDuplicateWasteIdsExist during WasteTypeId
        /// validation.
        /// </summary>
        public Func<AdvancedNotificationWasteDetailsViewModel, bool> IsDuplicateWasteIdExist;
        #region Variable declaration

        /// <summary>
        /// Held here rather than on the entity, so it is not part of dirty tracking; only
        /// OnMarPolChanged and OnWasteTypeIdChanged compute it.
        /// </summary>
        private bool _isMaxCapacityReadOnly;
        /// <summary>
        /// Choices for the discharge type, supplied from outside; Cleanup empties and releases the
        /// list.
        /// </summary>
        private List<EvraTo.Contracts.Custom.EnvironmentalManagement.CategoriesDetail> _dischargeTypeItems;

        #endregion


        #region Properties

        /// <summary>
        /// Turns the stored Marpol key into its enum description; Enum.Parse throws if the key maps
        /// to no member of EnvironmentCategoriesType.
        /// </summary>
        public string MarpolDescription
        {
            get
            {
                if (this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.MarPol))
                {
                    // The stored key is first mapped to an enum item, then turned into text and
                    // parsed back, so GetDescription receives a typed EnvironmentCategoriesType
                    // value.
                    var marPolEnumValue = (EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType)Enum.Parse(
                        typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType),
                        EnumsHelper.GetEnumItemFromKeyValue(
                            typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType),
                            this.Entity.MarPol).ToString());

                    return EnumsHelper.GetDescription(
                        marPolEnumValue);
                }

                // A missing entity or a blank key gives null, so a bound label shows nothing.
                return null;
            }
        }

        public System.Nullable<decimal> ArrivalDischargeVol
        {
            // Without an entity the getter returns null and the setter does nothing.
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.ArrivalDischargeVol; }
            set
            {
                if (this.Entity != null)
                {
                    // The value is rounded before the equality check, so 1.004 and 1.00 count as
                    // the same and do not mark the record dirty.
                    this.OnArrivalDischargeVolChanging(ref value);
                    // object.Equals compares the boxed nullable decimals by value, and null equals
                    // null, so clearing an already empty field does not mark the record dirty.
                    if (!object.Equals(this.Entity.ArrivalDischargeVol, value))
                    {
                        this.Entity.ArrivalDischargeVol = value;
                        this.AddConditionalIsDirty();
                        this.OnArrivalDischargeVolChanged();
                    }

                    // Raised even when nothing changed, so a bound control re-reads the stored,
                    // rounded value rather than keeping what was typed.
                    this.RaisePropertyChanged(() => this.ArrivalDischargeVol);
                }
            }
        }

        #region Event

        /// <summary>
        /// Raised by OnArrivalDischargeVolChanged, and only after the stored value really changed.
        /// </summary>
        public event System.EventHandler ArrivalDischargeVolChanged;

        #endregion

        public System.Nullable<decimal> DischargedRetained
        {
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.DischargedRetained; }
            set
            {
                if (this.Entity != null)
                {
                    // Rounds to two decimals before the comparison, the same as
                    // ArrivalDischargeVol.
                    this.OnDischargedRetainedChanging(ref value);
                    if (!object.Equals(this.Entity.DischargedRetained, value))
                    {
                        this.Entity.DischargedRetained = value;
                        this.AddConditionalIsDirty();
                        this.OnDischargedRetainedChanged();
                    }

                    this.RaisePropertyChanged(() => this.DischargedRetained);
                }
            }
        }

        #region Event

        public event System.EventHandler DischargedRetainedChanged;

        #endregion

        public System.Nullable<decimal> MaximumCapacity
        {
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.MaximumCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    // Rounding happens before the comparison, so capacity follows the same
                    // two-decimal rule as the other quantities.
                    this.OnMaximumCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.MaximumCapacity, value))
                    {
                        this.Entity.MaximumCapacity = value;
                        this.AddConditionalIsDirty();
                        // This also re-notifies DischargedRetained, because ROB validation
                        // compares against the new capacity.
                        this.OnMaximumCapacityChanged();
                    }

                    this.RaisePropertyChanged(() => this.MaximumCapacity);
                }
            }
        }

        #region Event

        public event System.EventHandler MaximumCapacityChanged;

        #endregion

        public System.Nullable<decimal> PlannedQty
        {
            get { return this.Entity == null ? default(System.Nullable<decimal>) : this.Entity.PlannedQty; }
            set
            {
                if (this.Entity != null)
                {                    
                    // Rounds to two decimals before the comparison; a null value passes through
                    // untouched.
                    this.OnPlannedQtyChanging(ref value);
                    if (!object.Equals(this.Entity.PlannedQty, value))
                    {
                        this.Entity.PlannedQty = value;
                        this.AddConditionalIsDirty();
                        this.OnPlannedQtyChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlannedQty);
                }
            }
        }

        #region Event

        public event System.EventHandler PlannedQtyChanged;

        /// <summary>
        /// Raised at the end of OnMarPolChanged, after the discharge type and every quantity have
        /// already been cleared.
        /// </summary>
        public event System.EventHandler MarPolChanged;

        /// <summary>
        /// Raised at the end of OnWasteTypeIdChanged, after the four quantities have been cleared.
        /// </summary>
        public event System.EventHandler WasteTypeIdChanged;

        #endregion

        #endregion

        #region Property Change Handlers            

        /// <summary>
        /// Rounds to two decimals; with Math.Round's default banker's rounding 2.345 becomes 2.34
        /// and 2.355 becomes 2.36.
        /// </summary>
        private void OnArrivalDischargeVolChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        private void OnArrivalDischargeVolChanged()
        {
            // The event is raised only when at least one handler is attached.
            if (this.ArrivalDischargeVolChanged != null)
            {
                this.ArrivalDischargeVolChanged(this, EventArgs.Empty);
            }
        }

        private void OnDischargedRetainedChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        private void OnDischargedRetainedChanged()
        {
            if (this.DischargedRetainedChanged != null)
            {
                this.DischargedRetainedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes the description before the new key is stored; OnMarPolChanged refreshes it
        /// again once the new key is in place.
        /// </summary>
        private void OnMarPolChanging(ref string value)
        {
            this.RaisePropertyChanged(() => this.MarpolDescription);
        }        

        private void OnMaximumCapacityChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }


        /// <summary>
        /// A Marpol change invalidates the discharge type and every quantity, so all are cleared;
        /// clearing goes through the setters, so each raises its own change event and dirty flag.
        /// </summary>
        private void OnMarPolChanged()
        {           
            // This goes through the WasteTypeId setter. If a type was set, OnWasteTypeIdChanged
            // runs first, clears the quantities and computes a read-only flag that the next line
            // then overwrites.
            this.WasteTypeId = null;
            // Max Capacity is Editable for Other 
            this.IsMaxCapacityReadOnly = (this.MarPol == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType.AnnexI));
            // Each clear passes null through the Changing hook, where HasValue is false so no
            // rounding happens; it still raises notifications and, if a value was held, the dirty
            // flag.
            this.ArrivalDischargeVol = null;
            this.PlannedQty = null;
            this.DischargedRetained = null;
            this.MaximumCapacity = null;
            // This second refresh runs after the new key is stored, so the description now matches
            // it.
            this.RaisePropertyChanged(() => this.MarpolDescription);
            if (this.MarPolChanged != null)
            {
                this.MarPolChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Retained quantity is validated against maximum capacity, so it is re-notified to re-run
        /// that check.
        /// </summary>
        private void OnMaximumCapacityChanged()
        {
            this.RaisePropertyChanged(() => this.DischargedRetained);
            if (this.MaximumCapacityChanged != null)
            {
                this.MaximumCapacityChanged(this, EventArgs.Empty);
            }
        }

        private void OnWasteTypeIdChanged()
        {
            // The flag changes here only under AnnexI; for any other Marpol it keeps the value
            // OnMarPolChanged set.
            if (this.MarPol == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType.AnnexI))
            {
                // For example, Other gives false (editable), while any other discharge type or a
                // null type gives true (read-only).
                this.IsMaxCapacityReadOnly = (this.WasteTypeId != EnumsHelper.GetKeyValue(AnnexIDischargeTypes.Other));
            }
            // A new discharge type makes earlier quantities meaningless, so all four are cleared
            // through their setters, each raising its own event.
            this.ArrivalDischargeVol = null;
            this.PlannedQty = null;
            this.DischargedRetained = null;
            this.MaximumCapacity = null;           
            if (this.WasteTypeIdChanged != null)
            {
                this.WasteTypeIdChanged(this, EventArgs.Empty);
            }
        }

        private void OnPlannedQtyChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        private void OnPlannedQtyChanged()
        {
            if (this.PlannedQtyChanged != null)
            {
                this.PlannedQtyChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Both constructors call this, so each instance registers its validation rules exactly
        /// once.
        /// </summary>
        private void OnInitialised()
        {
            AddValidation();
        }

        private void AddValidation()
        {
            // Each rule returns an error text or null. Checks run top to bottom and the first
            // message found is returned, so their order decides which error is shown.
            this.AddPropertyValidation(() => this.ArrivalDischargeVol, () =>
            {
                // Port discharge rules apply only when DischargeToPort is set; the blank check
                // must come first because the next check reads Value.
                if (this.DischargeToPort && !this.ArrivalDischargeVol.HasValue)
                {
                    return "Estimated Volume cannot be blank";
                }

                if (this.DischargeToPort && this.ArrivalDischargeVol.Value <= 0.00M)
                {
                    return "Estimated Volume cannot be less than or equal to zero";
                }

                // For example, with capacity 100 and an estimated volume of 120 the message reads
                // "cannot be more than 100"; with no capacity the check is skipped.
                if (this.DischargeToPort && this.MaximumCapacity != null && this.ArrivalDischargeVol > this.MaximumCapacity
                           && this.MaximumCapacity.HasValue)
                {
                    return string.Format("Estimated Volume cannot be more than {0}", this.MaximumCapacity);
                }

                // Estimated volume must be at least the planned volume; the reverse rule sits on
                // PlannedQty, so both fields show the error.
                if (this.DischargeToPort && this.ArrivalDischargeVol < this.PlannedQty && (this.ArrivalDischargeVol.HasValue && this.PlannedQty.HasValue))
                {
                    return "Estimated Volume cannot be less than to planned volume";
                }

                // When DischargeToPort is false, every check above is skipped and the field is
                // valid.
                return null;
            });

            this.AddPropertyValidation(() => this.PlannedQty, () =>
            {
                // A planned volume is required only when discharging to port.
                if (this.DischargeToPort && !this.PlannedQty.HasValue)
                {
                    return "Planned Discharge Volume cannot be blank";
                }

                // Safe to read Value here only because a blank value already returned above when
                // discharging to port.
                if (this.DischargeToPort && this.PlannedQty.Value <= 0.00M)
                {
                    return "Planned Discharge Volume cannot be less than or equal to zero";
                }

                // The lifted > comparison yields false when either side is null, so a missing
                // capacity never triggers this message.
                if (this.DischargeToPort && this.MaximumCapacity != null && this.PlannedQty > this.MaximumCapacity
                    && this.MaximumCapacity.HasValue)
                {
                    return string.Format("Planned Discharge Volume cannot be more than {0}", this.MaximumCapacity);
                }

                // For example, planned 50 against estimated 40 fails, while equal values pass.
                if (this.DischargeToPort && this.PlannedQty > this.ArrivalDischargeVol && (this.PlannedQty.HasValue && this.ArrivalDischargeVol.HasValue))
                {
                    return "Planned Discharge Volume cannot be greater than to estimated volume";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.MarPol, () =>
            {
                // Unlike the quantity rules, this one applies whether or not the waste is
                // discharged to port.
                if (string.IsNullOrWhiteSpace(this.MarPol))
                {
                    return "Marpol cannot be blank";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.WasteTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.WasteTypeId))
                {
                    return "Discharge Type cannot be blank";
                }

                // The duplicate check runs only once a discharge type has been chosen, because the
                // blank case returned above.
                if (IsDuplicateWasteIdsExist())
                {
                    return "Same Discharge Type already exist";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.MaximumCapacity, () =>
            {
                // The upper limit applies only when not discharging to port; the figure has three
                // decimals although setters round to two.
                if (!this.DischargeToPort && this.MaximumCapacity.HasValue && this.MaximumCapacity.Value > 999999999999.999M)
                {
                    return "Max. Volume cannot be more than 999999999999.999";
                }

                return null;
            });

            this.AddPropertyValidation(() => this.DischargedRetained, () =>
            {
                // The ROB quantity is required only when not discharging to port, which is the
                // opposite case from the estimated and planned volumes.
                if (!this.DischargeToPort && !this.DischargedRetained.HasValue)
                {
                    return "ROB Qty. cannot be blank.";
                }

                // Retained quantity may not exceed capacity; with no capacity set the comparison
                // is skipped.
                if (!this.DischargeToPort && this.DischargedRetained.HasValue && this.MaximumCapacity.HasValue && this.DischargedRetained.Value > this.MaximumCapacity.Value)
                {
                    // N3 formats with three decimals and group separators in the current culture;
                    // for example, 1500 shows as 1,500.000 under en-US.
                    return string.Format("ROB Qty. cannot be more than {0}", MaximumCapacity.Value.ToString("N3"));
                }

                return null;
            });
        }

        /// <summary>
        /// Duplicate detection is delegated to the owner through IsDuplicateWasteIdExist; with no
        /// delegate attached no duplicate is reported.
        /// </summary>
        private bool IsDuplicateWasteIdsExist()
        {
            if (this.IsDuplicateWasteIdExist != null)
            {
                return this.IsDuplicateWasteIdExist(this);
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Detaches every event and the duplicate check delegate so the parent and this view model
        /// no longer hold each other.
        /// </summary>
        public override void Cleanup()
        {
            // The list is emptied before the reference is dropped, so any other holder of the same
            // list instance also sees it empty.
            if (this.DischargeTypeItems != null)
            {
                this.DischargeTypeItems.Clear();
                this.DischargeTypeItems = null;
            }

            // Assigning null inside the declaring class drops every subscriber at once, rather
            // than removing them one by one.
            this.IsDuplicateWasteIdExist = null;
            this.ArrivalDischargeVolChanged = null;
            this.MaximumCapacityChanged = null;
            this.DischargedRetainedChanged = null;
            this.PlannedQtyChanged = null;
            this.MarPolChanged = null;
            this.WasteTypeIdChanged = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter raises a notification on every set, even for the same value, and never marks
        /// the record dirty.
        /// </summary>
        public bool IsMaxCapacityReadOnly
        {
            get { return _isMaxCapacityReadOnly; }
            set
            {
                _isMaxCapacityReadOnly = value;
                RaisePropertyChanged(() => IsMaxCapacityReadOnly);
            }
        }

        /// <summary>
        /// Replacing the list notifies the binding. Items added to or removed from the same list
        /// raise nothing, since a List has no change events.
        /// </summary>
        public List<EvraTo.Contracts.Custom.EnvironmentalManagement.CategoriesDetail> DischargeTypeItems
        {
            get { return _dischargeTypeItems; }
            set
            {
                _dischargeTypeItems = value;
                RaisePropertyChanged(() => DischargeTypeItems);
            }
        }

        /// <summary>
        /// Unlike the quantity setters, the Changing hook here does not alter the value. It only
        /// refreshes MarpolDescription before the comparison.
        /// </summary>
        public string MarPol
        {
            get { return Entity != null ? Entity.MarPol : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMarPolChanging(ref value);
                    if (!object.Equals(Entity.MarPol, value))
                    {
                        Entity.MarPol = value;
                        AddConditionalIsDirty();
                        // The change handler runs only after the new key is stored, so its AnnexI
                        // check and its description refresh see the new Marpol.
                        OnMarPolChanged();
                    }
                    RaisePropertyChanged(() => this.MarPol);
                }
            }
        }

        public string WasteTypeId
        {
            get { return Entity != null ? Entity.WasteTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // There is no Changing hook here, so the value is stored as given, with no
                    // trimming or normalising.
                    if (!object.Equals(Entity.WasteTypeId, value))
                    {
                        Entity.WasteTypeId = value;
                        AddConditionalIsDirty();
                        // This cascade clears the quantities and updates the read-only flag;
                        // reassigning the same type skips it.
                        OnWasteTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.WasteTypeId);
                }
            }
        }

        /// <summary>
        /// This flag selects which validation rules apply to the quantity fields. The setter itself
        /// touches no other property.
        /// </summary>
        public bool DischargeToPort
        {
            get { return Entity != null ? Entity.DischargeToPort : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeToPort, value))
                    {
                        Entity.DischargeToPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeToPort);
                }
            }
        }
        /// <summary>
        /// A plain pass-through to the entity with the same dirty-on-change rule.
        /// </summary>
        public string EndId
        {
            get { return Entity == null ? default(string) : Entity.EndId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndId, value))
                    {
                        Entity.EndId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndId);
                }
            }
        }

        /// <summary>
        /// Stored on the entity and tracked for dirtiness like the other fields.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Stored separately from WasteTypeId; nothing in this class keeps the two in step.
        /// </summary>
        public string WasteType
        {
            get { return Entity == null ? default(string) : Entity.WasteType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteType, value))
                    {
                        Entity.WasteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteType);
                }
            }
        }

        /// <summary>
        /// Starts from a new, empty entity. isStartMarkingDirty is passed on to the base wrapper
        /// together with fixed flags.
        /// </summary>
        public AdvancedNotificationWasteDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationWasteDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity using the base wrapper's default flags.
        /// </summary>
        public AdvancedNotificationWasteDetailsViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationWasteDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
