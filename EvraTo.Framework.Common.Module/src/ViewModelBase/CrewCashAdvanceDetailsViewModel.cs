/*
 * Wraps a crew cash-advance entity for editing and forwards each property to it, with change
 * notifications and dirty marking. A setter writes and marks dirty only when the value differs,
 * but it always raises PropertyChanged while an entity exists. Changing any of the three name
 * parts rebuilds a display name. Changing the vessel rebuilds a port lookup, and that lookup's
 * selection callback writes PortId back through its setter. Toggling IsCrewSelected saves or
 * restores the amount and note, calls the SelectionChanged listener, and turns on two validations
 * that apply only while the row is selected.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every wrapper property reads through Entity with null-propagation. On a null entity a read
    /// returns null, or the enum default for AccountType and AccountStatus, and a write is silently
    /// ignored.
    /// </summary>
    public class CrewCashAdvanceDetailsViewModel : BaseEntityWrapper<CrewCashAdvanceDetails>
    {
        /// <summary>
        /// This is a public delegate field, not an event, so any holder can replace or clear it. It
        /// is invoked after every IsCrewSelected assignment, and Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;

        /// <summary>
        /// Snapshot of TransactionAmount taken when the row becomes selected. It is written back
        /// and reset to null when the row is deselected.
        /// </summary>
        private decimal? _previousAmount = null;
        /// <summary>
        /// Snapshot of Note with the same lifecycle as _previousAmount.
        /// </summary>
        private string _previousNotes = null;

        #region Wrapper class properties

        /// <summary>
        /// object.Equals treats null-to-null as equal, so clearing an already empty value does not
        /// mark the wrapper dirty. PropertyChanged is still raised for an unchanged value, so
        /// bindings re-read it.
        /// </summary>
        public string ObaId
        {
            get => Entity?.ObaId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObaId, value))
                    {
                        Entity.ObaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObaId);
                }
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    // The entity is updated before UpdateCrewFullName runs because that method
                    // reads the name parts back through the getters. If the order were reversed,
                    // the display name would lag one edit behind.
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        UpdateCrewFullName();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    // The same ordering applies as for FirstName: the new middle name must already
                    // be on the entity when CrewFullName is rebuilt.
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        UpdateCrewFullName();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string SurName
        {
            get => Entity?.SurName;
            set
            {
                if (Entity != null)
                {
                    // The surname decides which of the two name formats UpdateCrewFullName
                    // produces, so it must be stored before the rebuild.
                    if (!object.Equals(Entity.SurName, value))
                    {
                        Entity.SurName = value;
                        UpdateCrewFullName();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SurName);
                }
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public DateTime? TransactionDate
        {
            get => Entity?.TransactionDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        public DateTime? CashAdvanceRequiredDate
        {
            get => Entity?.CashAdvanceRequiredDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CashAdvanceRequiredDate, value))
                    {
                        Entity.CashAdvanceRequiredDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAdvanceRequiredDate);
                }
            }
        }

        public decimal? TransactionAmount
        {
            get => Entity?.TransactionAmount;
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the comparison. If the entity holds 12.34 and 12.345
                    // is entered, Decimal.Round's default to-even midpoint rule gives 12.34. That
                    // counts as equal, so nothing is marked dirty, but PropertyChanged still
                    // pushes 12.34 back to the view.
                    OnTransactionAmountChanging(ref value);
                    if (!object.Equals(Entity.TransactionAmount, value))
                    {
                        Entity.TransactionAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionAmount);
                }
            }
        }

        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string CountryCode
        {
            get => Entity?.CountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        public string AccountCurrencyId
        {
            get => Entity?.AccountCurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCurrencyId, value))
                    {
                        Entity.AccountCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCurrencyId);
                }
            }
        }

        public string Note
        {
            get => Entity?.Note;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Note, value))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Note);
                }
            }
        }

        public string TransactionTypeId
        {
            get => Entity?.TransactionTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionTypeId, value))
                    {
                        Entity.TransactionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionTypeId);
                }
            }
        }

        public OBAccountType AccountType
        {
            // A non-nullable enum cannot use null-propagation, so a null entity yields the enum's
            // zero value instead.
            get => Entity != null ? Entity.AccountType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        public string SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // CreatePortLookupControl reads Entity.VesselId, so it must run after the
                        // assignment above. Otherwise the new lookup would be scoped to the old
                        // vessel. SelectedPort and PortId are left as they were.
                        CreatePortLookupControl();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string InputCurrencyId
        {
            get => Entity?.InputCurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InputCurrencyId, value))
                    {
                        Entity.InputCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InputCurrencyId);
                }
            }
        }

        public OBAccountStatus AccountStatus
        {
            // The same null-entity fallback as AccountType: the zero value of the enum.
            get => Entity != null ? Entity.AccountStatus : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountStatus, value))
                    {
                        Entity.AccountStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatus);
                }
            }
        }

        public OBTransactionStatus? TransactionStatus
        {
            get => Entity?.TransactionStatus;
            set
            {
                if (Entity != null)
                {
                    // Clearing the status to null is how deselection resets it. Such a clear goes
                    // through this setter, so it also marks the wrapper dirty when a status was
                    // set.
                    if (!object.Equals(Entity.TransactionStatus, value))
                    {
                        Entity.TransactionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionStatus);

                }
            }
        }

        public int? SasId
        {
            get => Entity?.SasId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get => Entity?.SignOffDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }
        #endregion

        /// <summary>
        /// The base receives a freshly created entity, so every wrapped value starts empty. For
        /// example, CrewFullName is initially null because the surname, first name and middle name
        /// are all null.
        /// </summary>
        public CrewCashAdvanceDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewCashAdvanceDetails(), context, true, isStartMarkingDirty, true)
        {
            // Runs once at construction; the name and the port lookup are built from the entity
            // values present at that moment and are rebuilt when those properties change
            // later.
            OnInitialised();
        }

        /// <summary>
        /// Entity must already exist, which the base constructor ensures. Validations are
        /// registered last, after the name and lookup are in place.
        /// </summary>
        private void OnInitialised()
        {
            UpdateCrewFullName();
            CreatePortLookupControl();
            CreateValidations();
        }

        private void UpdateCrewFullName()
        {

            // A blank surname omits the "Surname, " prefix. With FirstName "F" and MiddleName "M"
            // the result is "F M". With only MiddleName "M" it is "M". With all parts blank it is
            // whatever MiddleName holds, possibly null.
            if (string.IsNullOrWhiteSpace(SurName))
            {
                CrewFullName = !string.IsNullOrWhiteSpace(FirstName) ? $"{FirstName} {MiddleName}" : MiddleName;
            }
            else
            {
                // A null middle name interpolates as empty, which leaves a trailing space. For
                // example, SurName "S" and FirstName "F" give "S, F ", and SurName "S" alone gives
                // "S, ".
                CrewFullName = $"{SurName}, {(!string.IsNullOrWhiteSpace(FirstName) ? $"{FirstName} {MiddleName}" : MiddleName)}";
            }
        }

        private void CreatePortLookupControl()
        {
            // The lookup is scoped by the VesselId read at this moment; setting VesselId
            // afterwards replaces it with a newly scoped one.
            PortLookupControl?.Cleanup();
            // The callback writes PortId through the wrapper property, so a pick from the lookup
            // marks the entity dirty like a manual edit.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, Entity.VesselId, (selectedItem) =>
            {
                // A null item, or an item without an entity, is treated as clearing the selection,
                // which sets both SelectedPort and PortId to null.
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    SelectedPort = selectedItem;
                    PortId = selectedItem.Entity.PortIdentifier;
                }
                else
                {
                    SelectedPort = null;
                    PortId = null;
                }
            });
        }

        /// <summary>
        /// Called by the TransactionAmount setter before its equality check. A value passed by ref
        /// lets this method replace the incoming number. Null passes through unchanged. Any other
        /// value is cut to two decimal places using the default midpoint-to-even rule, so 2.675
        /// becomes 2.68 and 2.665 becomes 2.66.
        /// </summary>
        private void OnTransactionAmountChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Decimal.Round(value.GetValueOrDefault(), 2);
            }
        }

        #region Properties(Wrapper)

        /// <summary>
        /// This value is derived only by UpdateCrewFullName and is not stored on the entity, so
        /// changing it never marks the wrapper dirty.
        /// </summary>
        private string _crewFullName;
        public string CrewFullName
        {
            get
            {
                return _crewFullName;
            }
            set
            {
                if (_crewFullName != value)
                {
                    _crewFullName = value;
                    RaisePropertyChanged(() => CrewFullName);
                }
            }
        }

        private PortLookupControlViewModel _portLookupControl;
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                // This is a reference comparison. Assigning the same instance again raises
                // nothing, while a new instance from CreatePortLookupControl always notifies.
                if (_portLookupControl != value)
                {
                    _portLookupControl = value;
                    RaisePropertyChanged(() => PortLookupControl);
                }
            }
        }

        /// <summary>
        /// Holds the port chosen in the lookup; it is set and cleared only by the lookup callback
        /// and by Cleanup.
        /// </summary>
        private PortLookupWrapper _selectedPort;
        public PortLookupWrapper SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                if (_selectedPort != value)
                {
                    _selectedPort = value;
                    RaisePropertyChanged(() => SelectedPort);
                }
            }
        }

        private bool _isCrewSelected;
        /// <summary>
        /// There is no equality guard. Every assignment, including one that repeats the current
        /// value, runs the snapshot logic and notifies the listener.
        /// </summary>
        public bool IsCrewSelected
        {
            get { return _isCrewSelected; }
            set
            {
                // The field is assigned before the hook runs, so OnIsCrewSelectedChanged reads the
                // new state.
                _isCrewSelected = value;
                OnIsCrewSelectedChanged();
                RaisePropertyChanged(() => IsCrewSelected);
            }
        }
        #endregion
        
        #region Logic

        private void OnIsCrewSelectedChanged()
        {
            // Selecting again while already selected overwrites the snapshot with the current
            // values.
            if (IsCrewSelected)
            {
                _previousAmount = TransactionAmount;
                _previousNotes = Note;
            }

            // Restoring goes through the public setters, so rounding, dirty marking and
            // notifications all apply. For example, amount 10 is saved on select and edited to 25;
            // on deselect the amount returns to 10, the status becomes null and the snapshot
            // resets. A second deselect then writes null to the amount and the note, because the
            // snapshot is already null.
            if (!IsCrewSelected)
            {
                TransactionAmount = _previousAmount;
                TransactionStatus = null;
                Note = _previousNotes;
                _previousAmount = null;
                _previousNotes = null;
            }

            // The listener is called after the restore, so it sees the final amount, note and
            // status.
            RaiseSelectionChanged();
        }

        /// <summary>
        /// The field is read once for the null check and again for the call.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion


        /// <summary>
        /// Each rule returns an error message or null for valid. Both rules depend on
        /// IsCrewSelected, so an unselected row passes even with an empty amount or status.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TransactionAmount, () =>
            {
                // This null test has to come first. A lifted comparison of null with 0.00M is
                // false, so without this test a blank amount would pass the second check.
                if (IsCrewSelected && TransactionAmount == null)
                {
                    return $"Amount cannot be blank.";
                }

                // Negative amounts also fail here. For example, -5 produces the "cannot be zero"
                // message.
                if (IsCrewSelected && TransactionAmount <= 0.00M)
                {
                    return $"Amount cannot be zero.";
                }

                return null;
            });

            AddPropertyValidation(() => TransactionStatus, () =>
            {
                if (IsCrewSelected && TransactionStatus == null)
                {
                    return $"Status cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// The owned lookup and the selected port are released before base cleanup. Setting them to
        /// null through the properties raises PropertyChanged on each.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                SelectedPort = null;
            }

            // Clearing the delegate means this object no longer holds a reference to its listener.
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            base.Cleanup();
        }
    }
}
