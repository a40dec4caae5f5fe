/*
 * Exposes one charter-history record as bindable properties, forwarding each read and write to the
 * wrapped entity and raising change notifications. Validation has two parts: per-property rules
 * for speed, RPM, the two order dates and the type, plus a record-wide check over the
 * fuel-consumption columns. The owning code supplies the duplicate-date checks and the delivery
 * date through events, which this class reads lazily during validation. Fuel columns are installed
 * with SetColumns and then filled with SetValuesForColumns, which reads the entity's consumption
 * details or the per-fuel fields. Cleanup detaches the handlers and releases the columns and the
 * consumption list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    /// <summary>
    /// Wraps a PosCharterHistory instance for data-binding purposes.
    /// </summary>
    public partial class PosCharterHistoryViewModel : BaseEntityWrapper<PosCharterHistory>
    {
        /// <summary>
        /// SetColumns copies this delegate into every column it builds, so assign it before calling
        /// SetColumns. Delegates are immutable, so reassigning this field afterwards does not reach
        /// columns that already exist. Cleanup resets it to null.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnValuesChanged;

        /// <summary>
        /// Every entity-backed property below works the same way. The getter returns null, false or
        /// default when there is no entity, and the setter does nothing then. The Changing hook may
        /// rewrite the value through ref. The entity is written, marked dirty and the Changed hook
        /// run only when the value differs. Change notification is raised even when nothing
        /// changed, so a binding also sees a value the hook replaced. With static Equals, null and
        /// an empty string differ, so clearing "" to null counts as a change.
        /// </summary>
        [EnsureCanBeCloned]
        public string ChtId
        {
            get { return Entity == null ? null : Entity.ChtId; }
            set
            {
                if (Entity == null) return;
                OnChtIdChanging(ref value);
                if (!Equals(Entity.ChtId, value))
                {
                    Entity.ChtId = value;
                    AddConditionalIsDirty();
                    OnChtIdChanged();
                }
                RaisePropertyChanged(() => ChtId);
            }
        }

        /// <summary>
        /// Required by its property validation: blank and zero are rejected, and so is anything
        /// above 60.00, so 60.00 passes and 60.01 fails. CheckAnyValueFilled counts it only when it
        /// is greater than zero.
        /// </summary>
        [EnsureCanBeCloned]
        public decimal? HchAvgSpeed
        {
            get { return Entity == null ? default(decimal?) : Entity.HchAvgSpeed; }
            set
            {
                if (Entity == null) return;
                OnHchAvgSpeedChanging(ref value);
                // Equals on boxed decimals compares numeric value, not scale, so setting 12.5 over
                // 12.50 leaves the record clean and skips the Changed hook.
                if (!Equals(Entity.HchAvgSpeed, value))
                {
                    Entity.HchAvgSpeed = value;
                    AddConditionalIsDirty();
                    OnHchAvgSpeedChanged();
                }
                RaisePropertyChanged(() => HchAvgSpeed);
            }
        }

        [EnsureCanBeCloned]
        public decimal? HchCargoBoilOff
        {
            get { return Entity == null ? default(decimal?) : Entity.HchCargoBoilOff; }
            set
            {
                if (Entity == null) return;
                OnHchCargoBoilOffChanging(ref value);
                if (!Equals(Entity.HchCargoBoilOff, value))
                {
                    Entity.HchCargoBoilOff = value;
                    AddConditionalIsDirty();
                    OnHchCargoBoilOffChanged();
                }
                RaisePropertyChanged(() => HchCargoBoilOff);
            }
        }

        [EnsureCanBeCloned]
        public string HchComment
        {
            get { return Entity == null ? null : Entity.HchComment; }
            set
            {
                if (Entity == null) return;
                OnHchCommentChanging(ref value);
                if (!Equals(Entity.HchComment, value))
                {
                    Entity.HchComment = value;
                    AddConditionalIsDirty();
                    OnHchCommentChanged();
                }
                RaisePropertyChanged(() => HchComment);
            }
        }

        /// <summary>
        /// The getter reports false when no entity is wrapped, the same value as an undeleted
        /// record.
        /// </summary>
        [EnsureCanBeCloned]
        public bool HchDeleted
        {
            get { return Entity == null ? false : Entity.HchDeleted; }
            set
            {
                if (Entity == null) return;
                OnHchDeletedChanging(ref value);
                if (!Equals(Entity.HchDeleted, value))
                {
                    Entity.HchDeleted = value;
                    AddConditionalIsDirty();
                    OnHchDeletedChanged();
                }
                RaisePropertyChanged(() => HchDeleted);
            }
        }

        /// <summary>
        /// GetFuelValue reads this field and its sibling fuel fields only when the entity has no
        /// consumption details, and only to seed column values.
        /// </summary>
        [EnsureCanBeCloned]
        public decimal? HchDo
        {
            get { return Entity == null ? default(decimal?) : Entity.HchDo; }
            set
            {
                if (Entity == null) return;
                OnHchDoChanging(ref value);
                if (!Equals(Entity.HchDo, value))
                {
                    Entity.HchDo = value;
                    AddConditionalIsDirty();
                    OnHchDoChanged();
                }
                RaisePropertyChanged(() => HchDo);
            }
        }

        [EnsureCanBeCloned]
        public decimal? HchFo
        {
            get { return Entity == null ? default(decimal?) : Entity.HchFo; }
            set
            {
                if (Entity == null) return;
                OnHchFoChanging(ref value);
                if (!Equals(Entity.HchFo, value))
                {
                    Entity.HchFo = value;
                    AddConditionalIsDirty();
                    OnHchFoChanged();
                }
                RaisePropertyChanged(() => HchFo);
            }
        }

        [EnsureCanBeCloned]
        public decimal? HchGo
        {
            get { return Entity == null ? default(decimal?) : Entity.HchGo; }
            set
            {
                if (Entity == null) return;
                OnHchGoChanging(ref value);
                if (!Equals(Entity.HchGo, value))
                {
                    Entity.HchGo = value;
                    AddConditionalIsDirty();
                    OnHchGoChanged();
                }
                RaisePropertyChanged(() => HchGo);
            }
        }

        [EnsureCanBeCloned]
        public string HchId
        {
            get { return Entity == null ? null : Entity.HchId; }
            set
            {
                if (Entity == null) return;
                OnHchIdChanging(ref value);
                if (!Equals(Entity.HchId, value))
                {
                    Entity.HchId = value;
                    AddConditionalIsDirty();
                    OnHchIdChanged();
                }
                RaisePropertyChanged(() => HchId);
            }
        }

        [EnsureCanBeCloned]
        public decimal? HchLng
        {
            get { return Entity == null ? default(decimal?) : Entity.HchLng; }
            set
            {
                if (Entity == null) return;
                OnHchLngChanging(ref value);
                if (!Equals(Entity.HchLng, value))
                {
                    Entity.HchLng = value;
                    AddConditionalIsDirty();
                    OnHchLngChanged();
                }
                RaisePropertyChanged(() => HchLng);
            }
        }

        [EnsureCanBeCloned]
        public decimal? HchLsfo
        {
            get { return Entity == null ? default(decimal?) : Entity.HchLsfo; }
            set
            {
                if (Entity == null) return;
                OnHchLsfoChanging(ref value);
                if (!Equals(Entity.HchLsfo, value))
                {
                    Entity.HchLsfo = value;
                    AddConditionalIsDirty();
                    OnHchLsfoChanged();
                }
                RaisePropertyChanged(() => HchLsfo);
            }
        }

        /// <summary>
        /// Validated for being blank, being earlier than the charter delivery date, not being
        /// before the end date, and duplicates reported by the owning code.
        /// </summary>
        [EnsureCanBeCloned]
        public DateTime? HchOrderUpdatedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.HchOrderUpdatedDate; }
            set
            {
                if (Entity == null) return;
                OnHchOrderUpdatedDateChanging(ref value);
                if (!Equals(Entity.HchOrderUpdatedDate, value))
                {
                    Entity.HchOrderUpdatedDate = value;
                    AddConditionalIsDirty();
                    OnHchOrderUpdatedDateChanged();
                }
                RaisePropertyChanged(() => HchOrderUpdatedDate);
            }
        }

        /// <summary>
        /// Optional. When set, it must be later than the start date and not flagged as a duplicate.
        /// </summary>
        [EnsureCanBeCloned]
        public DateTime? HchOrderUpdatedToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.HchOrderUpdatedToDate; }
            set
            {
                if (Entity == null) return;
                OnHchOrderUpdatedToDateChanging(ref value);
                if (!Equals(Entity.HchOrderUpdatedToDate, value))
                {
                    Entity.HchOrderUpdatedToDate = value;
                    AddConditionalIsDirty();
                    OnHchOrderUpdatedToDateChanged();
                }
                RaisePropertyChanged(() => HchOrderUpdatedToDate);
            }
        }

        /// <summary>
        /// Required by its property validation: blank and zero are rejected, and so is anything
        /// above 999.9.
        /// </summary>
        [EnsureCanBeCloned]
        public decimal? HchRpm
        {
            get { return Entity == null ? default(decimal?) : Entity.HchRpm; }
            set
            {
                if (Entity == null) return;
                OnHchRpmChanging(ref value);
                if (!Equals(Entity.HchRpm, value))
                {
                    Entity.HchRpm = value;
                    AddConditionalIsDirty();
                    OnHchRpmChanged();
                }
                RaisePropertyChanged(() => HchRpm);
            }
        }

        /// <summary>
        /// Besides being required, this key is converted to a CharterOrderType when a
        /// duplicate-date message is built, and CheckAnyValueFilled counts any non-blank value.
        /// </summary>
        [EnsureCanBeCloned]
        public string PlkId
        {
            get { return Entity == null ? null : Entity.PlkId; }
            set
            {
                if (Entity == null) return;
                OnPlkIdChanging(ref value);
                if (!Equals(Entity.PlkId, value))
                {
                    Entity.PlkId = value;
                    AddConditionalIsDirty();
                    OnPlkIdChanged();
                }
                RaisePropertyChanged(() => PlkId);
            }
        }

        [EnsureCanBeCloned]
        public string UserDisplayName
        {
            get { return Entity == null ? null : Entity.UserDisplayName; }
            set
            {
                if (Entity == null) return;
                OnUserDisplayNameChanging(ref value);
                if (!Equals(Entity.UserDisplayName, value))
                {
                    Entity.UserDisplayName = value;
                    AddConditionalIsDirty();
                    OnUserDisplayNameChanged();
                }
                RaisePropertyChanged(() => UserDisplayName);
            }
        }

        /// <summary>
        /// Built once during initialisation, with one wrapper for each consumption detail on the
        /// entity. It stays null when the entity has no details list.
        /// </summary>
        private List<CharterConsumptionHistoryViewModel> _fuelConsumptionList;
        public List<CharterConsumptionHistoryViewModel> FuelConsumptionList
        {
            get => _fuelConsumptionList;
            set => Set(() => FuelConsumptionList, ref _fuelConsumptionList, value);
        }

        /// <summary>
        /// The owning code subscribes to this, and true from the handler means another record
        /// already uses this start date. For a multicast Func, only the last handler's return value
        /// is seen.
        /// </summary>
        public event Func<PosCharterHistoryViewModel, bool> CheckHchOrderUpdatedDateForDuplicate;

        public event Func<PosCharterHistoryViewModel, bool> CheckHchOrderUpdatedToDateForDuplicate;

        /// <summary>
        /// With no subscriber the date is never treated as a duplicate.
        /// </summary>
        private bool IsHchOrderUpdatedDateDuplicate =>
            CheckHchOrderUpdatedDateForDuplicate is not null
             && CheckHchOrderUpdatedDateForDuplicate(this);

        private bool IsHchOrderUpdatedToDateDuplicate =>
            CheckHchOrderUpdatedToDateForDuplicate is not null
             && CheckHchOrderUpdatedToDateForDuplicate(this);

        /// <summary>
        /// Supplies the charter's delivery date on demand, so the start-date rule always compares
        /// against the value current when validation runs.
        /// </summary>
        public event Func<DateTime?> GetCharterDeliveryDate;

        /// <summary>
        /// Null when nobody subscribes or the handler returns null. Either way the delivery-date
        /// rule is skipped.
        /// </summary>
        private DateTime? CharterDeliveryDate => GetCharterDeliveryDate?.Invoke();

        /// <summary>
        /// Only stored and announced here. Any read-only behaviour comes from whatever binds to it.
        /// </summary>
        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        /// <summary>
        /// One column per fuel type shown for this record. CellValue holds the entered consumption
        /// that Validate and CheckAnyValueFilled inspect.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _columns;

        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        /// <summary>
        /// Always wraps a newly created entity. OnCreated runs before OnInitialised, so it sees the
        /// entity before the property validations are registered.
        /// </summary>
        public PosCharterHistoryViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new PosCharterHistory(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        private void OnInitialised()
        {
            AddPropertyValidations();

            // Both null checks guard against an entity without a details collection. In that case
            // FuelConsumptionList keeps its earlier value.
            if (Entity is not null && Entity.FuelConsumptionDetails is not null)
            {
                FuelConsumptionList = new List<CharterConsumptionHistoryViewModel>(Entity.FuelConsumptionDetails.Select(x => new CharterConsumptionHistoryViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Enable validation on this object. In particular
        /// returns a flag indicating whether this wrapper and its contained model pass
        /// validation with no errors.
        /// </summary>
        public override bool Validate()
        {
            // The base result is kept, but the column checks below can only turn it into false,
            // each time with a warning dialog.
            var result = base.Validate();
            bool hasColumn = false;

            // Without columns the record passes on the base result alone, so no fuel value is
            // required.
            if (Columns is not null && Columns.Any())
            {
                // A column counts only when its value converts to more than zero. Values 0 and
                // null give false, which triggers the "at least one" warning below.
                hasColumn = Columns.Any(x => x.CellValue is not null && Convert.ToDecimal(x.CellValue) > 0);

                // Returns on the first column above the limit, so only one warning is shown. With
                // values 5 and 1000, the 1000 column stops the loop before the "at least one" test
                // is reached.
                foreach (var childFuel in Columns)
                {
                    if (childFuel is not null && childFuel.CellValue is not null)
                    {
                        var fuelValue = Convert.ToDecimal(childFuel.CellValue);

                        if (fuelValue > 999.9m)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Charter history fuel consumption cannot be greater than 999 (mt)");

                            return false;
                        }
                    }
                }

                if (!hasColumn)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one fuel consumption is required");

                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// A lighter emptiness check than Validate. It warns and returns false only when no
        /// meaningful value has been entered at all, and it checks no limits.
        /// </summary>
        public bool CheckAnyValueFilled()
        {
            bool isValuesFilled = true;
            // Starts as true, so a record with no columns always counts as filled, whatever its
            // other fields hold.
            bool hasColumn = true;

            if (Columns is not null && Columns.Any())
            {
                hasColumn = Columns.Any(x => x.CellValue is not null && Convert.ToDecimal(x.CellValue) > 0);
            }

            // Speed and RPM count only when positive. Example: blank PlkId, both dates null, speed
            // 0, RPM null and all columns 0 gives false and shows the warning.
            isValuesFilled = !string.IsNullOrWhiteSpace(PlkId) || HchOrderUpdatedDate is not null || HchOrderUpdatedToDate is not null || (HchAvgSpeed is not null && HchAvgSpeed > 0) || (HchRpm is not null && HchRpm > 0) || hasColumn;

            if (!isValuesFilled)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one property value is required for order record entered.");
            }

            return isValuesFilled;
        }

        private void AddPropertyValidations()
        {
            // Each rule returns an error message, or null when the value is acceptable. Within a
            // rule the branches are tested in order, and the first match supplies the message.
            AddPropertyValidation(() => HchAvgSpeed, () =>
                {
                    if (!HchAvgSpeed.HasValue)
                        return "Ordered speed cannot be blank.";
                    else if (HchAvgSpeed.HasValue && HchAvgSpeed.Value == 0.0m)
                        return "Ordered speed cannot be zero.";
                    else if (HchAvgSpeed.HasValue && HchAvgSpeed.Value > 60.00m)
                        return "Ordered speed cannot be greater than 60.00.";

                    return null;
                });

            AddPropertyValidation(() => HchRpm, () =>
                {
                    if (!HchRpm.HasValue)
                        return "RPM cannot be blank.";
                    else if (HchRpm.HasValue && HchRpm.Value == 0.0m)
                        return "RPM cannot be zero.";
                    else if (HchRpm.HasValue && HchRpm.Value > 999.9m)
                        return "RPM cannot be greater than 999.00";

                    return null;
                });

            AddPropertyValidation(() => HchOrderUpdatedDate, () =>
                {
                    // Example: start and end both on the same day skips the delivery check when no
                    // date is supplied, then fails with the "greater than or equal" message. The
                    // duplicate handler is consulted only after all the date comparisons pass.
                    if (!HchOrderUpdatedDate.HasValue)
                        return "Ordered start date cannot be blank.";
                    else if (HchOrderUpdatedDate.HasValue && CharterDeliveryDate is not null && HchOrderUpdatedDate.Value < CharterDeliveryDate.GetValueOrDefault())
                        return "Ordered start date cannot be less than charter's delivery date.";
                    else if (HchOrderUpdatedDate.HasValue && HchOrderUpdatedToDate.HasValue && HchOrderUpdatedDate.Value >= HchOrderUpdatedToDate.Value)
                        return "Ordered start date cannot be greater than or equal ordered end date.";
                    else if (HchOrderUpdatedDate.HasValue && IsHchOrderUpdatedDateDuplicate)
                        return string.Format("This ordered start date already exist for {0}.", EnumsHelper.GetDescription<CharterOrderType>(GetEnum<CharterOrderType>(PlkId)));

                    return null;
                });

            AddPropertyValidation(() => HchOrderUpdatedToDate, () =>
                {
                    // A blank end date passes. When both dates are set, this mirrors the
                    // start-date rule, so an equal pair fails in both places.
                    if (HchOrderUpdatedToDate.HasValue && HchOrderUpdatedDate.HasValue && HchOrderUpdatedToDate.Value <= HchOrderUpdatedDate.Value)
                        return "Ordered end date cannot be less than or equal ordered start date.";
                    else if (HchOrderUpdatedToDate.HasValue && IsHchOrderUpdatedToDateDuplicate)
                        return string.Format("This ordered end date already exist for {0}.", EnumsHelper.GetDescription<CharterOrderType>(GetEnum<CharterOrderType>(PlkId)));

                    return null;
                });

            AddPropertyValidation(() => PlkId, () =>
                {
                    // Whitespace-only values count as blank.
                    if (string.IsNullOrWhiteSpace(PlkId))
                        return "Type cannot be blank.";

                    return null;
                });

        }
        
        /// <summary>
        /// Turns a stored key into the enum member EnumsHelper maps it to. Enum.Parse throws when
        /// the returned name matches no member of T.
        /// </summary>
        private T GetEnum<T>(string id) where T : struct, IConvertible
        {
            return (T)Enum.Parse(typeof(T), EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id));
        }

        /// <summary>
        /// Builds fresh column objects for this record instead of sharing the ones passed in.
        /// Layout and binding settings are copied, but CellValue is not, so call
        /// SetValuesForColumns afterwards. The source must not be null, because Select throws on a
        /// null sequence.
        /// </summary>
        public void SetColumns(SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> columns)
        {
            Columns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(NavigationContext, columns.Select(x => new BunkeringFuelAdditionalColumn(NavigationContext)
            {
                Identifier = x.Identifier,
                Header = x.Header,
                HeaderGroupNameWrapping = x.HeaderGroupNameWrapping,
                HeaderGroupText = x.HeaderGroupText,
                HeaderGroupName = x.HeaderGroupName,
                VesselId = x.VesselId,
                PlkId = x.PlkId,
                PlkName = x.PlkName,
                PlkDescription = x.PlkDescription,
                IsReadOnlyBinding = x.IsReadOnlyBinding,
                ContentEditTemplate = x.ContentEditTemplate,
                ContentTemplate = x.ContentTemplate,
                OnValuesChanged = OnValuesChanged,
                IsReadOnly = x.IsReadOnly
            }));
        }

        /// <summary>
        /// Fills CellValue for each column after SetColumns. Consumption details take priority
        /// whenever the entity has any, and the per-fuel entity fields are used only otherwise.
        /// With no columns it does nothing.
        /// </summary>
        public void SetValuesForColumns()
        {
            if (Columns is not null)
            {
                if (Entity is not null && Entity.FuelConsumptionDetails is not null && Entity.FuelConsumptionDetails.Any())
                {
                    foreach (var column in Columns)
                    {
                        // Columns whose fuel type has no matching detail keep whatever value they
                        // already hold.
                        if (!string.IsNullOrWhiteSpace(column.PlkId) && Entity.FuelConsumptionDetails.Any(x => x.PlkIdFuelType == column.PlkId))
                        {
                            // If several details share a fuel type, only the first one's value is
                            // used.
                            column.CellValue = Entity.FuelConsumptionDetails.Where(x => x.PlkIdFuelType == column.PlkId)
                                .Select(x => x.HccValue)
                                .FirstOrDefault();
                        }
                    }
                }
                else
                {
                    foreach (var formGroup in Columns)
                    {
                        if (!string.IsNullOrWhiteSpace(formGroup.PlkId))
                        {
                            // Unlike the branch above, this overwrites the value even when the key
                            // matches no known fuel type, and then the cell becomes null.
                            formGroup.CellValue = GetFuelValue(formGroup.PlkId);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Compares the key with each FuelType's key value in turn and returns the matching entity
        /// field. Example: the key for FuelType.LowSulfurFuelOil returns HchLsfo. An unrecognised
        /// key returns null.
        /// </summary>
        private decimal? GetFuelValue(string plkId)
        {
            decimal? fuelValue = null;

            if (EnumsHelper.GetKeyValue(FuelType.FuelOil) == plkId)
            {
                fuelValue = Entity.HchFo;
            }
            else if (EnumsHelper.GetKeyValue(FuelType.LowSulfurFuelOil) == plkId)
            {
                fuelValue = Entity.HchLsfo;
            }
            else if (EnumsHelper.GetKeyValue(FuelType.DieselGasOil) == plkId)
            {
                fuelValue = Entity.HchDo;
            }
            else if (EnumsHelper.GetKeyValue(FuelType.GasOil) == plkId)
            {
                fuelValue = Entity.HchGo;
            }
            else if (EnumsHelper.GetKeyValue(FuelType.LiquifiedNaturalGas) == plkId)
            {
                fuelValue = Entity.HchLng;
            }
            else if (EnumsHelper.GetKeyValue(FuelType.CargoBoilOff) == plkId)
            {
                fuelValue = Entity.HchCargoBoilOff;
            }

            return fuelValue;
        }

        /// <summary>
        /// Detaches every subscribed handler from both duplicate-check events so that owners are no
        /// longer referenced. It then drops the column and consumption collections before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (CheckHchOrderUpdatedDateForDuplicate is not null)
            {
                // GetInvocationList returns a snapshot, so removing handlers while looping over it
                // is allowed.
                foreach (var @delegate in CheckHchOrderUpdatedDateForDuplicate.GetInvocationList())
                {
                    CheckHchOrderUpdatedDateForDuplicate -= (Func<PosCharterHistoryViewModel, bool>)@delegate;
                }

                CheckHchOrderUpdatedDateForDuplicate = null;
            }

            if (CheckHchOrderUpdatedToDateForDuplicate is not null)
            {
                foreach (var @delegate in CheckHchOrderUpdatedToDateForDuplicate.GetInvocationList())
                {
                    CheckHchOrderUpdatedToDateForDuplicate -= (Func<PosCharterHistoryViewModel, bool>)@delegate;
                }

                CheckHchOrderUpdatedToDateForDuplicate = null;
            }

            OnValuesChanged = null;

            if (Columns is not null)
            {
                // The columns are cleaned up before the reference is dropped, so their own
                // resources are released too.
                Columns.Cleanup();
                Columns = null; 
            }

            if (FuelConsumptionList is not null)
            {
                // Clearing the list first also empties it for any other holder of the same list
                // instance.
                FuelConsumptionList.Clear();
                FuelConsumptionList = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Hooks called by the property setters. A partial method with no implementing declaration
        /// compiles away together with its calls, so the setters work with or without them.
        /// </summary>
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnHchAvgSpeedChanging(ref decimal? value);
        partial void OnHchAvgSpeedChanged();
        partial void OnHchCargoBoilOffChanging(ref decimal? value);
        partial void OnHchCargoBoilOffChanged();
        partial void OnHchCommentChanging(ref string value);
        partial void OnHchCommentChanged();
        partial void OnHchDeletedChanging(ref bool value);
        partial void OnHchDeletedChanged();
        partial void OnHchDoChanging(ref decimal? value);
        partial void OnHchDoChanged();
        partial void OnHchFoChanging(ref decimal? value);
        partial void OnHchFoChanged();
        partial void OnHchGoChanging(ref decimal? value);
        partial void OnHchGoChanged();
        partial void OnHchIdChanging(ref string value);
        partial void OnHchIdChanged();
        partial void OnHchLngChanging(ref decimal? value);
        partial void OnHchLngChanged();
        partial void OnHchLsfoChanging(ref decimal? value);
        partial void OnHchLsfoChanged();
        partial void OnHchOrderUpdatedDateChanging(ref DateTime? value);
        partial void OnHchOrderUpdatedDateChanged();
        partial void OnHchOrderUpdatedToDateChanging(ref DateTime? value);
        partial void OnHchOrderUpdatedToDateChanged();
        partial void OnHchRpmChanging(ref decimal? value);
        partial void OnHchRpmChanged();
        partial void OnPlkIdChanging(ref string value);
        partial void OnPlkIdChanged();
        partial void OnUserDisplayNameChanging(ref string value);
        partial void OnUserDisplayNameChanged();
    }
}
