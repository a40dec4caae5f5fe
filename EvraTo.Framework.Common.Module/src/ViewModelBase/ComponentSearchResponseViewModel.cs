/*
 * Wraps one ComponentSearchResponse held by the base wrapper so a screen can bind to its fields
 * and track edits. Every property with a setter runs the same steps: skip everything when Entity
 * is null, compare the stored value with the new one using object.Equals, write and call
 * AddConditionalIsDirty only on a real change, then raise a change notice for that property either
 * way. The getters read the wrapped object each time, so a change made to Entity elsewhere shows
 * up on the next read. CaptureCounterReadings is the one computed property, built from three
 * counter flags. The three constructors differ in where the entity comes from and in which flags
 * they hand to the base class.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View-model over one ComponentSearchResponse from a planned-maintenance search. Every
    /// property reads and writes straight through to Entity, so the view-model keeps no copy of its
    /// own and whatever the screen edits lands on the wrapped result. While Entity is null, getters
    /// return the type default (null, false or an empty nullable) and setters do nothing at all,
    /// not even raise a change notice.
    /// </summary>
    public class ComponentSearchResponseViewModel : BaseEntityWrapper<ComponentSearchResponse>
    {
        /// <summary>
        /// Passes the caller's isStartMarkingDirty through to the base class, with the other two
        /// base flags fixed at false and true. This is the constructor that lets the caller choose
        /// that flag; the two-argument overload leaves every base setting to the base class.
        /// </summary>
        public ComponentSearchResponseViewModel(ComponentSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Public field, not an event, so a subscriber assigning it replaces any earlier handler
        /// instead of adding to it. It starts null, and nothing in this class invokes it, so
        /// callers that invoke it must check for null first.
        /// </summary>
        public Action SelectionChanged= null;
        /// <summary>
        /// Backing field for a selection state, with no property in this class reading or writing
        /// it.
        /// </summary>
        bool _isSelected;

        public string CatalogueId
        {
            // Same pattern as the rest: guard against a missing Entity, otherwise pass the stored
            // value through unchanged.
            get { return Entity != null ? Entity.CatalogueId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so setting null over null counts
                    // as unchanged and does not mark the result dirty. Strings compare by value,
                    // so retyping the same text also leaves the dirty state alone.
                    if (!object.Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        // The result is marked dirty only when the stored value really changes, so
                        // a binding that pushes back the value it just read does not make the row
                        // look edited.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so a bound control that coerced
                    // or reformatted its text is reset to the stored value. Dropping this outside
                    // the equality check would leave such a control out of sync.
                    RaisePropertyChanged(() => CatalogueId);
                }
            }
        }

        /// <summary>
        /// String comparison through object.Equals is ordinal and case-sensitive. Setting "Pump"
        /// over a stored "pump" counts as a change, stores the new casing and marks the result
        /// dirty, even though a reader may see the two as the same name.
        /// </summary>
        public string CatalogueName
        {
            get { return Entity != null ? Entity.CatalogueName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatalogueName);
                }
            }
        }

        /// <summary>
        /// Nullable so that a result with no cost stays empty instead of showing zero. Boxing
        /// through object.Equals compares the decimal values, so null and 0 are different and
        /// moving between them marks the result dirty.
        /// </summary>
        public decimal? BaseUnitCost
        {
            // A null Entity and a result whose cost is unset both read as null here, so a bound
            // cost column cannot tell the two cases apart.
            get { return Entity != null ? Entity.BaseUnitCost : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale. With 12.5 stored,
                    // entering 12.50 compares equal, so the stored value keeps scale 1 and nothing
                    // is marked dirty. The change notice below still fires, so the control shows
                    // the stored 12.5 again.
                    if (!object.Equals(Entity.BaseUnitCost, value))
                    {
                        Entity.BaseUnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseUnitCost);
                }
            }
        }

        /// <summary>
        /// ComponentId, ComponentCode and ComponentName are three separate properties. Setting the
        /// id does not look up or change the code or name, so code that swaps the component must
        /// set all three itself. Each call raises its own notice and can add its own dirty mark.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// An empty string and null compare as different. If a cleared text box sends "" over a
        /// stored null, the setter stores "" and marks the result dirty, although the field looked
        /// empty before and after.
        /// </summary>
        public string ComponentCode
        {
            get { return Entity != null ? Entity.ComponentCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// The value is stored exactly as given, with no trimming. "A1 " and "A1" are different
        /// strings, so a trailing space typed into the box counts as an edit.
        /// </summary>
        public string ComponentPosition
        {
            get { return Entity != null ? Entity.ComponentPosition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as false. A screen cannot tell that apart from a
        /// component that is really not critical.
        /// </summary>
        public bool IsCritical
        {
            // Reads straight from Entity on every call, so a change made to the wrapped object by
            // other code shows up on the next read even though this class raised no notice for it.
            get { return Entity != null ? Entity.IsCritical : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value. If the user unticks and then
                    // reticks the box, both steps count as changes and each calls
                    // AddConditionalIsDirty. This setter does nothing to undo the first mark when
                    // the original value comes back.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string ComponentClassCode
        {
            get { return Entity != null ? Entity.ComponentClassCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        /// <summary>
        /// MakerName and MakerId are independent. Picking a maker by id leaves this name as it was,
        /// so a screen that shows the name must set it as well. The same goes for Designer and
        /// DesignerId and for Model and ModelId.
        /// </summary>
        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        /// <summary>
        /// Stored as free text, with no link to DesignerId in this class. The two can name
        /// different designers if only one of them is updated.
        /// </summary>
        public string Designer
        {
            get { return Entity != null ? Entity.Designer : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        /// <summary>
        /// A property named Model here wraps Entity.Model and has nothing to do with the
        /// view-model's own role. Binding paths that use "Model" therefore reach this string.
        /// </summary>
        public string Model
        {
            get { return Entity != null ? Entity.Model : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        /// <summary>
        /// Like the other strings, no format or uniqueness check happens here. Two rows can carry
        /// the same serial number as far as this class is concerned.
        /// </summary>
        public string SerialNo
        {
            get { return Entity != null ? Entity.SerialNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNo, value))
                    {
                        Entity.SerialNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNo);
                }
            }
        }

        /// <summary>
        /// Nullable date. Equality includes the time part and the Kind, so a picker that returns
        /// the same day with another time counts as a change.
        /// </summary>
        public DateTime? WarrantyDate
        {
            get { return Entity != null ? Entity.WarrantyDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        /// <summary>
        /// SystemAreaId and SystemAreaName do not keep each other in step. Changing the id does not
        /// refresh the name shown on screen until the name is set too.
        /// </summary>
        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// DepartmentId pairs with the Department text below, and the two setters are independent.
        /// Each one raises a notice only for its own name.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity != null ? Entity.DepartmentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string Department
        {
            get { return Entity != null ? Entity.Department : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// The Inventory* properties copy stock-item details onto the search result. Setting
        /// InventoryId does not reload InventoryName, the reference numbers or the stock figures.
        /// They keep whatever values they held until each one is set.
        /// </summary>
        public string InventoryId
        {
            get { return Entity != null ? Entity.InventoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryId, value))
                    {
                        Entity.InventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryId);
                }
            }
        }

        public string InventoryName
        {
            get { return Entity != null ? Entity.InventoryName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryName, value))
                    {
                        Entity.InventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryName);
                }
            }
        }

        public string InventoryMakerReferenceNumber
        {
            get { return Entity != null ? Entity.InventoryMakerReferenceNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryMakerReferenceNumber, value))
                    {
                        Entity.InventoryMakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryMakerReferenceNumber);
                }
            }
        }

        public string InventoryDrawingPosition
        {
            get { return Entity != null ? Entity.InventoryDrawingPosition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryDrawingPosition, value))
                    {
                        Entity.InventoryDrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryDrawingPosition);
                }
            }
        }

        public string InventoryPlateSheetNumber
        {
            get { return Entity != null ? Entity.InventoryPlateSheetNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryPlateSheetNumber, value))
                    {
                        Entity.InventoryPlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryPlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// The three stock figures are independent nullable ints. Nothing here checks sign or
        /// range, and nothing keeps them consistent with one another, so any such rule has to be
        /// enforced where they are saved.
        /// </summary>
        public int? InventoryROB
        {
            // int? values boxed through object.Equals compare null and 0 as different. Clearing a
            // stock box that held 0 stores null and marks the result dirty, and the reverse does
            // too.
            get { return Entity != null ? Entity.InventoryROB : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryROB, value))
                    {
                        Entity.InventoryROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryROB);
                }
            }
        }

        public int? InventoryNewStock
        {
            get { return Entity != null ? Entity.InventoryNewStock : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryNewStock, value))
                    {
                        Entity.InventoryNewStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryNewStock);
                }
            }
        }

        /// <summary>
        /// Independent of InventoryROB and InventoryNewStock. For example, setting this to 3 leaves
        /// a stored ROB of 10 unchanged, and no total is worked out here.
        /// </summary>
        public int? InventoryReconditionedStock
        {
            get { return Entity != null ? Entity.InventoryReconditionedStock : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryReconditionedStock, value))
                    {
                        Entity.InventoryReconditionedStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryReconditionedStock);
                }
            }
        }

        /// <summary>
        /// A free-text unit with no link to the stock figures. Changing it from one unit to another
        /// does not rescale InventoryROB or the other counts.
        /// </summary>
        public string InventoryUnit
        {
            get { return Entity != null ? Entity.InventoryUnit : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InventoryUnit, value))
                    {
                        Entity.InventoryUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryUnit);
                }
            }
        }

        /// <summary>
        /// AlternativeNumberType and AlternativeNumber are set separately. A type can be stored
        /// with no number, or a number with no type, and neither setter clears the other.
        /// </summary>
        public string AlternativeNumberType
        {
            get { return Entity != null ? Entity.AlternativeNumberType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeNumberType, value))
                    {
                        Entity.AlternativeNumberType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumberType);
                }
            }
        }


        public string AlternativeNumber
        {
            get { return Entity != null ? Entity.AlternativeNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string SystemAreaName
        {
            get { return Entity != null ? Entity.SystemAreaName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        /// <summary>
        /// Paired with MakerName. Setting only the id leaves the old maker's name on screen,
        /// because no notice is raised for MakerName here.
        /// </summary>
        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public string ModelId
        {
            get { return Entity != null ? Entity.ModelId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        public string DesignerId
        {
            get { return Entity != null ? Entity.DesignerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no check against ComponentId. As far as this class goes, a row can
        /// name itself, or any id at all, as its parent.
        /// </summary>
        public string ParentComponentId
        {
            get { return Entity != null ? Entity.ParentComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        /// <summary>
        /// IsActive and IsDeleted are nullable and unrelated in this class: both can be true, both
        /// false, or either unset, and neither setter touches the other.
        /// </summary>
        public bool? IsActive
        {
            // With a null Entity this reads null, the same as a result whose active state was
            // never set. A three-state checkbox bound here shows the indeterminate state in both
            // cases.
            get { return Entity != null ? Entity.IsActive : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    // Nullable bools compare null, false and true as three different values. A
                    // three-state checkbox moving from null to false counts as a change and marks
                    // the result dirty.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool? IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    // Writing true here changes only the IsDeleted value on Entity. Nothing in
                    // this setter removes the row from a list or changes IsActive.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Counter reading, stored as given with no check that it grows or stays positive.
        /// LastReadingDate is a separate property and is not updated when this one changes.
        /// </summary>
        public int? RunningHrs
        {
            get { return Entity != null ? Entity.RunningHrs : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningHrs, value))
                    {
                        Entity.RunningHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHrs);
                }
            }
        }

        public DateTime? LastReadingDate
        {
            // Like the other getters, this returns the stored value without converting it.
            // Whatever time zone or kind the source used comes through unchanged.
            get { return Entity != null ? Entity.LastReadingDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Values that differ by any amount of time compare unequal. Re-entering a
                    // reading one second later than the stored one counts as a change and marks
                    // the result dirty.
                    if (!object.Equals(Entity.LastReadingDate, value))
                    {
                        Entity.LastReadingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReadingDate);
                }
            }
        }

        /// <summary>
        /// SpareAccountCode and SpareAccountCodeDescription are separate texts. Changing the code
        /// does not look up a new description, so the two can disagree until both are set.
        /// ServiceAccountCode and its description work the same way.
        /// </summary>
        public string SpareAccountCode
        {
            get { return Entity != null ? Entity.SpareAccountCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpareAccountCode, value))
                    {
                        Entity.SpareAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareAccountCode);
                }
            }
        }

        public string SpareAccountCodeDescription
        {
            get { return Entity != null ? Entity.SpareAccountCodeDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpareAccountCodeDescription, value))
                    {
                        Entity.SpareAccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareAccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Set independently of ServiceAccountCodeDescription. Neither setter reads or writes the
        /// other.
        /// </summary>
        public string ServiceAccountCode
        {
            get { return Entity != null ? Entity.ServiceAccountCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceAccountCode, value))
                    {
                        Entity.ServiceAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceAccountCode);
                }
            }
        }

        public string ServiceAccountCodeDescription
        {
            get { return Entity != null ? Entity.ServiceAccountCodeDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceAccountCodeDescription, value))
                    {
                        Entity.ServiceAccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceAccountCodeDescription);
                }
            }
        }       

        /// <summary>
        /// One of the three counter flags that CaptureCounterReadings is derived from. Changing any
        /// of them does not raise a notice for CaptureCounterReadings, so a control bound to that
        /// property keeps its old value until the whole row is refreshed.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get { return Entity != null ? Entity.HasRunningHoursCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasRunningHoursCounter, value))
                    {
                        Entity.HasRunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRunningHoursCounter);
                }
            }
        }

        public bool HasRevolutionsCounter
        {
            // A missing Entity reads false here, the same as a result with no revolutions counter.
            // CaptureCounterReadings inherits that.
            get { return Entity != null ? Entity.HasRevolutionsCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasRevolutionsCounter, value))
                    {
                        Entity.HasRevolutionsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRevolutionsCounter);
                }
            }
        }

        public bool HasEventsCounter
        {
            get { return Entity != null ? Entity.HasEventsCounter : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasEventsCounter, value))
                    {
                        Entity.HasEventsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasEventsCounter);
                }
            }
        }

        /// <summary>
        /// A plain non-nullable flag that reads false when Entity is null. Nothing else in this
        /// class reads it.
        /// </summary>
        public bool IsContainingODS
        {
            get { return Entity != null ? Entity.IsContainingODS : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContainingODS, value))
                    {
                        Entity.IsContainingODS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContainingODS);
                }
            }
        }

    
        /// <summary>
        /// Non-null when set, but nothing here limits it to zero or above.
        /// </summary>
        public int? PurchaseBasketItemCount
        {
            get { return Entity != null ? Entity.PurchaseBasketItemCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseBasketItemCount, value))
                    {
                        Entity.PurchaseBasketItemCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseBasketItemCount);
                }
            }
        }

        /// <summary>
        /// Nullable, so null, false and true are three distinct stored states. Moving between any
        /// two of them marks the result dirty.
        /// </summary>
        public bool? IsMarketPlaceActive
        {
            get { return Entity != null ? Entity.IsMarketPlaceActive : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMarketPlaceActive, value))
                    {
                        Entity.IsMarketPlaceActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarketPlaceActive);
                }
            }
        }

        /// <summary>
        /// Read-only and computed on every read, true when at least one of the events, revolutions
        /// or running-hours counters is enabled. For example, events false, revolutions false and
        /// running hours true gives true, and all three false gives false. A missing Entity makes
        /// every flag read false, so this is false too. No notice is raised for it when the flags
        /// change, so a screen that must update live has to be refreshed some other way.
        /// </summary>
        public bool CaptureCounterReadings
        {
            // Reads the three public properties, not Entity directly, so each one makes its own
            // null check. The || short-circuits: once HasEventsCounter is true, the other two
            // getters are not called.
            get  { return HasEventsCounter || HasRevolutionsCounter || HasRunningHoursCounter; }
        }

        /// <summary>
        /// Supplies a new, empty ComponentSearchResponse instead of taking one from the caller, and
        /// passes true as the third base argument. The fields start at whatever defaults that type
        /// gives them.
        /// </summary>
        public ComponentSearchResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new ComponentSearchResponse(), context, true)
        {
        }

        /// <summary>
        /// Passes just the entity and context, so the base class chooses every other setting. If
        /// the caller passes a null entity, the null guards in the properties make reads return
        /// defaults and writes do nothing.
        /// </summary>
        public ComponentSearchResponseViewModel(ComponentSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
