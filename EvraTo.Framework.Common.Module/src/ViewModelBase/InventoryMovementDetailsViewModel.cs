/*
 * Wraps an inventory movement detail record for editing: it exposes the record's fields as
 * properties that raise change notifications, and adds rules driven by the selected reason.
 * Entity-backed properties read and write through to the wrapped entity, and they mark the wrapper
 * dirty only when a value actually changes. The account auxiliary codes and the Is... flags live
 * in this class's own fields and are not written to the entity. OnSelectedReasonChanged decodes
 * the selected reason's attribute into the flags that say which inputs are enabled or required,
 * then calls the SelectedReasonChanged delegate. AddValidation registers rules that read those
 * flags and ApplicableAuxFlags each time they run, so applying a reason and setting the auxiliary
 * flags changes which fields are reported as missing.
 */
#region Imports

using System;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Request.Purchasing;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryMovementDetailsViewModel : BaseEntityWrapper<InventoryMovementDetails>
    {
        #region Properties

        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// handler. OnSelectedReasonChanged invokes it with the current reason, which may be null.
        /// </summary>
        public Action<InventoryHistoryReason> SelectedReasonChanged;

        #region Private Properties

        /// <summary>
        /// Backing field of SelectedReason. The chosen reason object is held only in this wrapper,
        /// not on the entity.
        /// </summary>
        private InventoryHistoryReason _selectedReason;
        /// <summary>
        /// Backing field of ApplicableAuxFlags. While it is null, no auxiliary validation rule
        /// reports an error, because each rule compares its flag with true through a
        /// null-conditional.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// Backing fields of the auxiliary code properties. Nothing here copies these values into
        /// Entity or into AccAuxiliaries.
        /// </summary>
        private string _entityVesselId, _expenseId, _aux7Id, _aux8Id, _groupId, _departmentId, _projectId, _employeeId, _aux9Id, _hfmC1, _hfmC3;
        /// <summary>
        /// Backing fields of the flags derived from the selected reason's attributes. All start
        /// false, so before a reason is applied no warehouse, movement reason, vessel or office
        /// value is required.
        /// </summary>
        private bool _isWarehouseEnabled, _isWarehouseRequired, _isMovReasEnb, _isMovReasReq, _isVesReq, _isOffReq, _isWareVis;
        /// <summary>
        /// Becomes true only when the selected reason carries both a credit and a debit account id.
        /// </summary>
        private bool _isJournalDateRequired;

        #endregion

        #region public Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter yields null or the type's
        /// default when there is no entity, and the setter does nothing at all without one. With an
        /// entity, the value is written and AddConditionalIsDirty is called only if object.Equals
        /// reports a difference. PropertyChanged is raised on every set, even when the value is
        /// unchanged.
        /// </summary>
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EpiId, value))
                {
                    Entity.EpiId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EpiId);
            }
        }

        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }

        public string ProductName
        {
            get => Entity?.ProductName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ProductName, value))
                {
                    Entity.ProductName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ProductName);
            }
        }

        public string MakersRef
        {
            get => Entity?.MakersRef;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MakersRef, value))
                {
                    Entity.MakersRef = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakersRef);
            }
        }

        /// <summary>
        /// Value-type properties fall back to 0 without an entity, so a missing entity and a real
        /// zero read the same. Equals boxes both ints and compares their values, so setting 5 over
        /// 5 does not mark the entity dirty.
        /// </summary>
        public int Allocated
        {
            get => Entity?.Allocated ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Allocated, value))
                {
                    Entity.Allocated = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Allocated);
            }
        }

        public int OnHandBalance
        {
            get => Entity?.OnHandBalance ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OnHandBalance, value))
                {
                    Entity.OnHandBalance = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OnHandBalance);
            }
        }

        public string InventoryHistoryReasonId
        {
            get => Entity?.InventoryHistoryReasonId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InventoryHistoryReasonId, value))
                {
                    Entity.InventoryHistoryReasonId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InventoryHistoryReasonId);
            }
        }

        public int Quantity
        {
            get => Entity?.Quantity ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Quantity, value))
                {
                    Entity.Quantity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Quantity);
            }
        }

        /// <summary>
        /// Null means no cost has been entered, and the UnitCost validation rule treats null and 0
        /// alike as an error. object.Equals treats null and null as equal, so clearing an already
        /// empty cost does not mark the entity dirty.
        /// </summary>
        public decimal? UnitCost
        {
            get => Entity?.UnitCost;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UnitCost, value))
                {
                    Entity.UnitCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitCost);
            }
        }

        public string WarehouseId
        {
            get => Entity?.WarehouseId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WarehouseId, value))
                {
                    Entity.WarehouseId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WarehouseId);
            }
        }

        public string MovementRef
        {
            get => Entity?.MovementRef;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MovementRef, value))
                {
                    Entity.MovementRef = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MovementRef);
            }
        }

        public string MovementReason
        {
            get => Entity?.MovementReason;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MovementReason, value))
                {
                    Entity.MovementReason = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MovementReason);
            }
        }

        public int Attribute
        {
            get => Entity?.Attribute ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Attribute, value))
                {
                    Entity.Attribute = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Attribute);
            }
        }

        public string CrAccountId
        {
            get => Entity?.CrAccountId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrAccountId, value))
                {
                    Entity.CrAccountId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrAccountId);
            }
        }

        public string DrAccountId
        {
            get => Entity?.DrAccountId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DrAccountId, value))
                {
                    Entity.DrAccountId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrAccountId);
            }
        }

        /// <summary>
        /// Without an entity this reads as default(DateTime), which is DateTime.MinValue, rather
        /// than as a missing date.
        /// </summary>
        public DateTime ExpiryDate
        {
            get => Entity?.ExpiryDate ?? default(DateTime);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ExpiryDate, value))
                {
                    Entity.ExpiryDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpiryDate);
            }
        }

        /// <summary>
        /// Compared with object.Equals, so whether replacing the auxiliary detail marks the entity
        /// dirty depends on AuxiliaryDetail's own Equals. Under default reference equality, any new
        /// instance counts as a change even if its contents match.
        /// </summary>
        public AuxiliaryDetail AccAuxiliaries
        {
            get => Entity?.AccAuxiliaries;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccAuxiliaries, value))
                {
                    Entity.AccAuxiliaries = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccAuxiliaries);
            }
        }

        public string InventoryHistoryDescription
        {
            get => Entity?.InventoryHistoryDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InventoryHistoryDescription, value))
                {
                    Entity.InventoryHistoryDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InventoryHistoryDescription);
            }
        }

        public string CoyIdVes
        {
            get => Entity?.CoyIdVes;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CoyIdVes, value))
                {
                    Entity.CoyIdVes = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyIdVes);
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        public string OfficeId
        {
            get => Entity?.OfficeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OfficeId, value))
                {
                    Entity.OfficeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OfficeId);
            }
        }

        /// <summary>
        /// Nullable, unlike ExpiryDate. Whether a value is expected is signalled separately through
        /// IsJournalDateRequired.
        /// </summary>
        public DateTime? JournalDate
        {
            get => Entity?.JournalDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JournalDate, value))
                {
                    Entity.JournalDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JournalDate);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Registers one rule per property. Each rule is a closure that returns an error message
        /// when the value is missing and null when it is valid. The rules read current property
        /// values every time they run, not at registration. The auxiliary rules are keyed by
        /// property name through ValidationRules.Add, and the rest go through
        /// AddPropertyValidation.
        /// </summary>
        public void AddValidation()
        {
            // An auxiliary rule applies only when ApplicableAuxFlags is set and the matching flag
            // is true. Example: with Expense true and ExpenseId of only spaces, IsNullOrWhiteSpace
            // is true, so the message is returned. With ApplicableAuxFlags null, null == true is
            // false and the rule passes.
            ValidationRules.Add(GetPropertyName(() => ExpenseId), () =>
            {
                if (ApplicableAuxFlags?.Expense == true && string.IsNullOrWhiteSpace(ExpenseId))
                {
                    return "Expense aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux7Id), () =>
            {
                if (ApplicableAuxFlags?.Aux7 == true && string.IsNullOrWhiteSpace(Aux7Id))
                {
                    return "Aux 7 is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux8Id), () =>
            {
                if (ApplicableAuxFlags?.Aux8 == true && string.IsNullOrWhiteSpace(Aux8Id))
                {
                    return "Aux 8 is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => GroupId), () =>
            {
                if (ApplicableAuxFlags?.Group == true && string.IsNullOrWhiteSpace(GroupId))
                {
                    return "Group aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => DepartmentId), () =>
            {
                if (ApplicableAuxFlags?.Department == true && string.IsNullOrWhiteSpace(DepartmentId))
                {
                    return "Department aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => ProjectId), () =>
            {
                if (ApplicableAuxFlags?.Project == true && string.IsNullOrWhiteSpace(ProjectId))
                {
                    return "Project aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => EmployeeId), () =>
            {
                if (ApplicableAuxFlags?.Employee == true && string.IsNullOrWhiteSpace(EmployeeId))
                {
                    return "Employee aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => Aux9Id), () =>
            {
                if (ApplicableAuxFlags?.Aux9 == true && string.IsNullOrWhiteSpace(Aux9Id))
                {
                    return "Aux 9 is mandatory.";
                }

                return null;
            });

            // The HFM codes follow the same pattern, gated by the Hfmc1 and Hfmc3 flags of
            // ApplicableAuxFlags.
            ValidationRules.Add(GetPropertyName(() => HfmC1), () =>
            {
                if (ApplicableAuxFlags?.Hfmc1 == true && string.IsNullOrWhiteSpace(HfmC1))
                {
                    return "HFM C1 aux is mandatory.";
                }

                return null;
            });

            ValidationRules.Add(GetPropertyName(() => HfmC3), () =>
            {
                if (ApplicableAuxFlags?.Hfmc3 == true && string.IsNullOrWhiteSpace(HfmC3))
                {
                    return "HFM C3 aux is mandatory.";
                }

                return null;
            });

            // The movement reference is required unconditionally, whichever reason is selected.
            AddPropertyValidation(() => MovementRef, () =>
            {
                if (string.IsNullOrWhiteSpace(MovementRef))
                {
                    return "The movement reference is mandatory";
                }

                return null;
            });

            // Required only when IsMovReasReq is set from the reason. IsMovReasEnb can be true
            // while IsMovReasReq is false, which leaves the field enabled but optional.
            AddPropertyValidation(() => MovementReason, () =>
            {
                if (string.IsNullOrWhiteSpace(MovementReason) && IsMovReasReq)
                {
                    return "The movement reason is mandatory";
                }

                return null;
            });

            // Fails while no reason is selected, regardless of every other flag.
            AddPropertyValidation(() => SelectedReason, () =>
            {
                if (SelectedReason == null)
                {
                    return "Reason is mandatory";
                }

                return null;
            });

            // Checks IsWarehouseRequired, not IsWareHouseEnabled. A reason carrying only the
            // obsolete-warehouse attribute therefore lets the warehouse stay empty.
            AddPropertyValidation(() => WarehouseId, () =>
            {
                if (IsWarehouseRequired && string.IsNullOrWhiteSpace(WarehouseId))
                {
                    return "Warehouse is mandatory";
                }

                return null;
            });

            // IsVesReq and IsOffReq only change in OnSelectedReasonChanged, so the vessel and
            // office rules pass until a reason with the matching attribute has been applied.
            AddPropertyValidation(() => VesId, () =>
            {
                if (IsVesReq && string.IsNullOrWhiteSpace(VesId))
                {
                    return "Vessel is mandatory.";
                }

                return null;
            });

            AddPropertyValidation(() => OfficeId, () =>
            {
                if (IsOffReq && string.IsNullOrWhiteSpace(OfficeId))
                {
                    return "Office is mandatory.";
                }

                return null;
            });

            // Rejects a null cost and a cost of exactly zero, while negative values pass.
            // Comparing a null decimal? with decimal.Zero gives false, so the separate null test
            // is what catches an empty cost.
            AddPropertyValidation(() => UnitCost, () =>
            {
                if (UnitCost == decimal.Zero || UnitCost == null)
                {
                    return "Amount cannot be zero.";
                }

                return null;
            });
        }

        /// <summary>
        /// Derives the field flags from the selected reason, then notifies the delegate. With no
        /// reason selected, the flags keep whatever values the previous reason left, yet the
        /// delegate is still invoked with null.
        /// </summary>
        private void OnSelectedReasonChanged()
        {
            if (SelectedReason != null)
            {
                // The reason's Attribute value is turned into a collection of values. Each flag
                // below checks whether that collection contains the key value of one
                // InventotyHistoryReasonAttribute member, converted to int.
                var reasonAttributes = StaticMethods.GetBinaryValuesFromActualValue(SelectedReason.Attribute);

                // The warehouse is enabled by either the from-and-to warehouses attribute or the
                // obsolete-warehouse attribute, but required only by the former. Example: a reason
                // with just HasObsoleteWarehouse gives enabled true, required false and visible
                // true.
                IsWareHouseEnabled = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.HasFromAndToWarehouses))) || reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.HasObsoleteWarehouse)));
                IsWarehouseRequired = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.HasFromAndToWarehouses)));
                // UseMovementReason makes the movement reason both required and enabled.
                // UseReasonAsInstruction on its own only enables it.
                IsMovReasReq = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.UseMovementReason)));
                IsMovReasEnb = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.UseMovementReason))) || reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.UseReasonAsInstruction)));
                // The vessel requirement comes from HasVessel, and the office requirement from the
                // member named Required.
                IsVesReq = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.HasVessel)));
                IsOffReq = reasonAttributes.Contains(Convert.ToInt32(EnumsHelper.GetKeyValue(InventotyHistoryReasonAttribute.Required)));
                // Must run after the two warehouse flags above, because it is computed from their
                // freshly assigned values.
                IsWareVis = IsWareHouseEnabled || IsWarehouseRequired;
                // Both account ids must be non-blank. A reason with only a credit or only a debit
                // account leaves the journal date not required.
                IsJournalDateRequired = SelectedReason != null && (!string.IsNullOrWhiteSpace(SelectedReason.CrAccId) && !string.IsNullOrWhiteSpace(SelectedReason.DrAccId));
            }

            // Runs even when SelectedReason is null, so the assigned handler has to accept null.
            SelectedReasonChanged?.Invoke(SelectedReason);
        }

        #endregion


        /// <summary>
        /// The setter only stores the reason and raises PropertyChanged on every set. It neither
        /// recomputes the flags nor calls SelectedReasonChanged; both happen in
        /// OnSelectedReasonChanged.
        /// </summary>
        public InventoryHistoryReason SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Replacing this object does not trigger validation here. The auxiliary rules use the new
        /// object the next time they are evaluated.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// Each auxiliary code property stores its value only in a local field, with no dirty
        /// tracking and no write to Entity, and raises PropertyChanged on every set.
        /// </summary>
        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                _expenseId = value;
                RaisePropertyChanged(() => ExpenseId);
            }
        }

        public string Aux7Id
        {
            get { return _aux7Id; }
            set
            {
                _aux7Id = value;
                RaisePropertyChanged(() => Aux7Id);
            }
        }

        public string Aux8Id
        {
            get { return _aux8Id; }
            set
            {
                _aux8Id = value;
                RaisePropertyChanged(() => Aux8Id);
            }
        }

        public string GroupId
        {
            get { return _groupId; }
            set
            {
                _groupId = value;
                RaisePropertyChanged(() => GroupId);
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string ProjectId
        {
            get { return _projectId; }
            set
            {
                _projectId = value;
                RaisePropertyChanged(() => ProjectId);
            }
        }

        public string EmployeeId
        {
            get { return _employeeId; }
            set
            {
                _employeeId = value;
                RaisePropertyChanged(() => EmployeeId);
            }
        }

        public string Aux9Id
        {
            get { return _aux9Id; }
            set
            {
                _aux9Id = value;
                RaisePropertyChanged(() => Aux9Id);
            }
        }

        public string HfmC1
        {
            get { return _hfmC1; }
            set
            {
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }

        /// <summary>
        /// The flag properties have public setters, but in the code here they are assigned in
        /// OnSelectedReasonChanged. A value set by hand is overwritten the next time a non-null
        /// reason is applied.
        /// </summary>
        public bool IsWarehouseRequired
        {
            get { return _isWarehouseRequired; }
            set
            {
                _isWarehouseRequired = value;
                RaisePropertyChanged(() => IsWarehouseRequired);
            }
        }

        /// <summary>
        /// Enables the movement reason field when the reason has UseMovementReason or
        /// UseReasonAsInstruction. No validation rule reads this flag.
        /// </summary>
        public bool IsMovReasEnb
        {
            get { return _isMovReasEnb; }
            set
            {
                _isMovReasEnb = value;
                RaisePropertyChanged(() => IsMovReasEnb);
            }
        }

        public bool IsMovReasReq
        {
            get { return _isMovReasReq; }
            set
            {
                _isMovReasReq = value;
                RaisePropertyChanged(() => IsMovReasReq);
            }
        }

        public bool IsVesReq
        {
            get { return _isVesReq; }
            set
            {
                _isVesReq = value;
                RaisePropertyChanged(() => IsVesReq);
            }
        }

        public bool IsOffReq
        {
            get { return _isOffReq; }
            set
            {
                _isOffReq = value;
                RaisePropertyChanged(() => IsOffReq);
            }
        }

        /// <summary>
        /// Computed as IsWareHouseEnabled OR IsWarehouseRequired at the time the reason is applied.
        /// It is not updated if either of those is set later.
        /// </summary>
        public bool IsWareVis
        {
            get { return _isWareVis; }
            set
            {
                _isWareVis = value;
                RaisePropertyChanged(() => IsWareVis);
            }
        }

        /// <summary>
        /// True only when the applied reason has both a credit and a debit account id.
        /// </summary>
        public bool IsJournalDateRequired
        {
            get { return _isJournalDateRequired; }
            set
            {
                _isJournalDateRequired = value;
                RaisePropertyChanged(() => IsJournalDateRequired);
            }
        }

        /// <summary>
        /// Set when the reason has either warehouse attribute. It feeds IsWareVis, which is true
        /// whenever this flag or IsWarehouseRequired is true.
        /// </summary>
        public bool IsWareHouseEnabled
        {
            get { return _isWarehouseEnabled; }
            set
            {
                _isWarehouseEnabled = value;
                RaisePropertyChanged(() => IsWareHouseEnabled);
            }
        }

    }
}
