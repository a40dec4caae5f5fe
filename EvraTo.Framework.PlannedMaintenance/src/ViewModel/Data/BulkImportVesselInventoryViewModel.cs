/*
 * Presents one VesselInventory entity as a bindable row. Most properties forward to Entity, while
 * lookup selections, row flags and length-check results live only on this wrapper. An edit to an
 * entity-backed property runs its Changing hook, writes Entity, calls AddConditionalIsDirty and
 * the Changed hook, and then raises PropertyChanged; the lookup setters SelectedMeasurementUnit,
 * SelectedPartTypeId, SelectedOperationalMinimumType and SelectedCriticality enter that same path
 * by assigning the matching entity property. The OperationalMinimumStock and MlaIdOperationType
 * hooks share IsOperationalImpactValid and recompute it from both values. The parameterized
 * constructor supplies a new entity, sets that flag and then registers the rules, whereas
 * CheckIsDataBeyondMaxLimit refreshes its length flags only when a caller invokes it.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// This is a wrapper class which subclasses and overridable entity class available in the business assembly and wraps given/newly created object instance of it.
    /// </summary>
    public class BulkImportVesselInventoryViewModel : BaseEntityWrapper<VesselInventory>
    {
        #region Properties

        /// <summary>
        /// Entity-backed properties all follow one pattern. The Changing hook may adjust the value
        /// by ref, and dirty marking and the Changed hook run only on a real change.
        /// PropertyChanged is raised even when nothing changed, so bindings re-read the value after
        /// the hook.
        /// </summary>
        public string VivId
        {
            get
            {
                // With no Entity the getter returns null instead of throwing, so a binding on a
                // wrapper built by the parameterless constructor reads null for this and every
                // other reference-typed entity property.
                return Entity != null ? Entity.VivId : default(string);
            }
            set
            {
                // Without an Entity the whole setter is skipped, including the Changing hook and
                // PropertyChanged, so an assigned value is dropped with no notification at all.
                if (Entity != null)
                {
                    // The hook runs before the comparison, so any value it rewrites through ref is
                    // the one compared and stored. Every Changing hook in this class has an empty
                    // body, so the incoming value currently passes through untouched.
                    OnVivIdChanging(ref value);
                    // Equals compares the boxed values, so null against null counts as equal and
                    // does not mark the row dirty.
                    if (!Equals(Entity.VivId, value))
                    {
                        // Entity is written before AddConditionalIsDirty and the Changed hook. Any
                        // hook that reads properties back through their getters therefore sees the
                        // new value; OnMlaIdOperationTypeChanged and
                        // OnOperationalMinimumStockChanged depend on this order.
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }
                    // The lambda form takes the property name from the expression, so a rename
                    // keeps the notification name in step with the property.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        /// <summary>
        /// Strings compare ordinally and case-sensitively here. Changing "abc" to "ABC" counts as a
        /// change and reaches AddConditionalIsDirty, while assigning the same text again does not.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Null and an empty string are different values to Equals. Replacing a null ParId with ""
        /// writes the entity and calls AddConditionalIsDirty, even though both look blank on
        /// screen.
        /// </summary>
        public string ParId
        {
            get
            {
                return Entity != null ? Entity.ParId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnParIdChanging(ref value);
                    if (!Equals(Entity.ParId, value))
                    {
                        Entity.ParId = value;
                        AddConditionalIsDirty();
                        OnParIdChanged();
                    }
                    RaisePropertyChanged(() => ParId);
                }
            }
        }

        /// <summary>
        /// A non-nullable bool, so with no Entity the getter reports false, and that cannot be told
        /// apart from a false stored on the entity.
        /// </summary>
        public bool IsConsumable
        {
            get
            {
                return Entity != null ? Entity.IsConsumable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // The value is boxed as a plain bool for Equals, so only a true/false flip
                    // counts as a change.
                    OnIsConsumableChanging(ref value);
                    if (!Equals(Entity.IsConsumable, value))
                    {
                        Entity.IsConsumable = value;
                        AddConditionalIsDirty();
                        OnIsConsumableChanged();
                    }
                    RaisePropertyChanged(() => IsConsumable);
                }
            }
        }

        /// <summary>
        /// The part name rule in CreateValidations and the first block of CheckIsDataBeyondMaxLimit
        /// both check this value. The setter itself stores any text, including whitespace-only text
        /// or text over 100 characters.
        /// </summary>
        public string VesselInventoryName
        {
            get
            {
                return Entity != null ? Entity.VesselInventoryName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselInventoryNameChanging(ref value);
                    if (!Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                        OnVesselInventoryNameChanged();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }

        /// <summary>
        /// Stored untrimmed, because only the checks trim. For example, 52 characters ending in two
        /// spaces stay 52 characters on the entity, but they count as 50 and pass both the rule and
        /// CheckIsDataBeyondMaxLimit.
        /// </summary>
        public string MakerReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.MakerReferenceNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMakerReferenceNumberChanging(ref value);
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnMakerReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Optional and checked only for length, both by its rule in CreateValidations and by
        /// CheckIsDataBeyondMaxLimit. The setter stores null or any length as given.
        /// </summary>
        public string DrawingPosition
        {
            get
            {
                return Entity != null ? Entity.DrawingPosition : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDrawingPositionChanging(ref value);
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                        OnDrawingPositionChanged();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Shares the trimmed 50-character limit with DrawingPosition in both checks. The setter
        /// does not enforce that limit, so a longer value is still written and passed to
        /// AddConditionalIsDirty.
        /// </summary>
        public string PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPlateSheetNumberChanging(ref value);
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                        OnPlateSheetNumberChanged();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// A bool? has three states. A null bool? boxes to null, so going from null to false is a
        /// change, while null to null is not.
        /// </summary>
        public bool? IsCertificateRequired
        {
            get
            {
                return Entity != null ? Entity.IsCertificateRequired : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCertificateRequiredChanging(ref value);
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                        OnIsCertificateRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }

        /// <summary>
        /// Nothing in this class links this to IsCertificateRequired. Both of their Changed hooks
        /// are empty, so each field is set on its own.
        /// </summary>
        public string CertificateName
        {
            get
            {
                return Entity != null ? Entity.CertificateName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCertificateNameChanging(ref value);
                    if (!Equals(Entity.CertificateName, value))
                    {
                        Entity.CertificateName = value;
                        AddConditionalIsDirty();
                        OnCertificateNameChanged();
                    }
                    RaisePropertyChanged(() => CertificateName);
                }
            }
        }

        /// <summary>
        /// A nullable flag like IsCertificateRequired. With Entity null the getter returns null,
        /// not false.
        /// </summary>
        public bool? IsDangerousGoods
        {
            get
            {
                return Entity != null ? Entity.IsDangerousGoods : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDangerousGoodsChanging(ref value);
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                        OnIsDangerousGoodsChanged();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }

        /// <summary>
        /// No rule in CreateValidations reads this value and both of its hooks are empty, so blank
        /// or long text is accepted without a message.
        /// </summary>
        public string DangerousGoods
        {
            get
            {
                return Entity != null ? Entity.DangerousGoods : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDangerousGoodsChanging(ref value);
                    if (!Equals(Entity.DangerousGoods, value))
                    {
                        Entity.DangerousGoods = value;
                        AddConditionalIsDirty();
                        OnDangerousGoodsChanged();
                    }
                    RaisePropertyChanged(() => DangerousGoods);
                }
            }
        }

        /// <summary>
        /// A plain pass-through to the entity. No lookup selection on this wrapper writes it, so it
        /// changes only when assigned directly.
        /// </summary>
        public string DglId
        {
            get
            {
                return Entity != null ? Entity.DglId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDglIdChanging(ref value);
                    if (!Equals(Entity.DglId, value))
                    {
                        Entity.DglId = value;
                        AddConditionalIsDirty();
                        OnDglIdChanged();
                    }
                    RaisePropertyChanged(() => DglId);
                }
            }
        }

        /// <summary>
        /// Kept as text, so leading zeros and spacing stay as given; "01" replacing "1" is a
        /// change.
        /// </summary>
        public string HarmonizedNumber
        {
            get
            {
                return Entity != null ? Entity.HarmonizedNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnHarmonizedNumberChanging(ref value);
                    if (!Equals(Entity.HarmonizedNumber, value))
                    {
                        Entity.HarmonizedNumber = value;
                        AddConditionalIsDirty();
                        OnHarmonizedNumberChanged();
                    }
                    RaisePropertyChanged(() => HarmonizedNumber);
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares the numeric value and ignores scale. Setting 2.50 over a stored
        /// 2.5 is therefore seen as no change: the entity keeps 2.5, and neither
        /// AddConditionalIsDirty nor the Changed hook runs.
        /// </summary>
        public decimal? HarmonizedWeight
        {
            get
            {
                return Entity != null ? Entity.HarmonizedWeight : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    OnHarmonizedWeightChanging(ref value);
                    if (!Equals(Entity.HarmonizedWeight, value))
                    {
                        Entity.HarmonizedWeight = value;
                        AddConditionalIsDirty();
                        OnHarmonizedWeightChanged();
                    }
                    RaisePropertyChanged(() => HarmonizedWeight);
                }
            }
        }

        /// <summary>
        /// No range check applies: zero or negative amounts are stored as given. Assigning null
        /// clears the value, and null over null is not a change.
        /// </summary>
        public decimal? EstimatedCost
        {
            get
            {
                return Entity != null ? Entity.EstimatedCost : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCostChanging(ref value);
                    if (!Equals(Entity.EstimatedCost, value))
                    {
                        Entity.EstimatedCost = value;
                        AddConditionalIsDirty();
                        OnEstimatedCostChanged();
                    }
                    RaisePropertyChanged(() => EstimatedCost);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind. A new value with the same ticks but a
        /// different Kind is treated as unchanged and is not written to the entity.
        /// </summary>
        public DateTime? LastPurchaseDate
        {
            get
            {
                return Entity != null ? Entity.LastPurchaseDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    OnLastPurchaseDateChanging(ref value);
                    if (!Equals(Entity.LastPurchaseDate, value))
                    {
                        Entity.LastPurchaseDate = value;
                        AddConditionalIsDirty();
                        OnLastPurchaseDateChanged();
                    }
                    RaisePropertyChanged(() => LastPurchaseDate);
                }
            }
        }

        /// <summary>
        /// Independent of EstimatedCost and every other cost field here, because both of its hooks
        /// are empty and no rule reads it.
        /// </summary>
        public decimal? AverageCost
        {
            get
            {
                return Entity != null ? Entity.AverageCost : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    OnAverageCostChanging(ref value);
                    if (!Equals(Entity.AverageCost, value))
                    {
                        Entity.AverageCost = value;
                        AddConditionalIsDirty();
                        OnAverageCostChanged();
                    }
                    RaisePropertyChanged(() => AverageCost);
                }
            }
        }

        /// <summary>
        /// Three-state flag. A direct assignment from null to false writes the entity and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool? IncludeInStockReport
        {
            get
            {
                return Entity != null ? Entity.IncludeInStockReport : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIncludeInStockReportChanging(ref value);
                    if (!Equals(Entity.IncludeInStockReport, value))
                    {
                        Entity.IncludeInStockReport = value;
                        AddConditionalIsDirty();
                        OnIncludeInStockReportChanged();
                    }
                    RaisePropertyChanged(() => IncludeInStockReport);
                }
            }
        }

        /// <summary>
        /// Free text, with no length limit in CreateValidations or in CheckIsDataBeyondMaxLimit.
        /// </summary>
        public string Comments
        {
            get
            {
                return Entity != null ? Entity.Comments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// An int? with no rule and no hook body. It is separate from the wrapper-only Quantity,
        /// and nothing here copies one into the other.
        /// </summary>
        public int? RemainingOnBoard
        {
            get
            {
                return Entity != null ? Entity.RemainingOnBoard : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnRemainingOnBoardChanging(ref value);
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                        OnRemainingOnBoardChanged();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        /// <summary>
        /// Usually written by SelectedMeasurementUnit, which copies the lookup's Identifier.
        /// Setting it directly does not update SelectedMeasurementUnit, so the two can show
        /// different units.
        /// </summary>
        public string MeasurementUnit
        {
            get
            {
                return Entity != null ? Entity.MeasurementUnit : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMeasurementUnitChanging(ref value);
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                        OnMeasurementUnitChanged();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// One half of the pair with OperationalMinimumStock. The Changed hook below recomputes
        /// IsOperationalImpactValid, and SelectedOperationalMinimumType writes this property from
        /// its AttributeId.
        /// </summary>
        public string MlaIdOperationType
        {
            get
            {
                return Entity != null ? Entity.MlaIdOperationType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdOperationTypeChanging(ref value);
                    if (!Equals(Entity.MlaIdOperationType, value))
                    {
                        Entity.MlaIdOperationType = value;
                        AddConditionalIsDirty();
                        OnMlaIdOperationTypeChanged();
                    }
                    RaisePropertyChanged(() => MlaIdOperationType);
                }
            }
        }
        private void OnMlaIdOperationTypeChanging(ref string value) { }
        /// <summary>
        /// Recomputes IsOperationalImpactValid from both values, each read through its getter after
        /// the entity write. For example, an OperationalMinimumStock of 4 with a whitespace type
        /// gives false, and a non-blank type then gives true.
        /// </summary>
        private void OnMlaIdOperationTypeChanged()
        {
            // The flag is reset first so that only the failing case needs a branch. If it was
            // already false and the rule still fails, it goes true and then false, and Set raises
            // PropertyChanged both times.
            IsOperationalImpactValid = true;

            // Whitespace-only text counts as missing here, the same as in the MlaIdOperationType
            // rule, so the flag and that rule's message agree.
            if (OperationalMinimumStock > 0 && string.IsNullOrWhiteSpace(MlaIdOperationType))
            {
                IsOperationalImpactValid = false;
            }
        }

        /// <summary>
        /// Read by the MinimumStock rule, which applies only when this value is true.
        /// SelectedCriticality always writes true or false, but a direct assignment can still leave
        /// null, and the rule treats null as not critical.
        /// </summary>
        public bool? IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Two rules read this value. The MinimumStock rule requires it to be above zero on
        /// critical rows, and the OperationalMinimumStock rule compares against it. A change here
        /// alters the correct result of the operational check without running that rule's property.
        /// </summary>
        public int? MinimumStock
        {
            get
            {
                return Entity != null ? Entity.MinimumStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnMinimumStockChanging(ref value);
                    if (!Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                        OnMinimumStockChanged();
                    }
                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }

        /// <summary>
        /// Pass-through int? with no range rule and empty hooks.
        /// </summary>
        public int? RecommendedROB
        {
            get
            {
                return Entity != null ? Entity.RecommendedROB : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnRecommendedROBChanging(ref value);
                    if (!Equals(Entity.RecommendedROB, value))
                    {
                        Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                        OnRecommendedROBChanged();
                    }
                    RaisePropertyChanged(() => RecommendedROB);
                }
            }
        }

        /// <summary>
        /// No rule or handler in this class reads it. The MinimumStock rule keys on IsCritical
        /// instead.
        /// </summary>
        public bool? IsTechnicalCritical
        {
            get
            {
                return Entity != null ? Entity.IsTechnicalCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsTechnicalCriticalChanging(ref value);
                    if (!Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                        OnIsTechnicalCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }

        /// <summary>
        /// Neither CreateValidations nor the operational handlers read this property, so its value
        /// has no effect on any message here.
        /// </summary>
        public int? TechnicalMinimumStock
        {
            get
            {
                return Entity != null ? Entity.TechnicalMinimumStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnTechnicalMinimumStockChanging(ref value);
                    if (!Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                        OnTechnicalMinimumStockChanged();
                    }
                    RaisePropertyChanged(() => TechnicalMinimumStock);
                }
            }
        }

        /// <summary>
        /// Not read by the operational impact checks. Those depend only on OperationalMinimumStock
        /// and MlaIdOperationType.
        /// </summary>
        public bool? IsOperationalCritical
        {
            get
            {
                return Entity != null ? Entity.IsOperationalCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsOperationalCriticalChanging(ref value);
                    if (!Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                        OnIsOperationalCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }

        /// <summary>
        /// Drives three things: its own rule against MinimumStock, the MlaIdOperationType rule, and
        /// IsOperationalImpactValid through the Changed hook.
        /// </summary>
        public int? OperationalMinimumStock
        {
            get
            {
                return Entity != null ? Entity.OperationalMinimumStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnOperationalMinimumStockChanging(ref value);
                    if (!Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                        OnOperationalMinimumStockChanged();
                    }
                    RaisePropertyChanged(() => OperationalMinimumStock);
                }
            }
        }

        /// <summary>
        /// No rule here relates this to MaximumReorderLevel, so each reorder level is stored as
        /// given.
        /// </summary>
        public int? MinimumReorderLevel
        {
            get
            {
                return Entity != null ? Entity.MinimumReorderLevel : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnMinimumReorderLevelChanging(ref value);
                    if (!Equals(Entity.MinimumReorderLevel, value))
                    {
                        Entity.MinimumReorderLevel = value;
                        AddConditionalIsDirty();
                        OnMinimumReorderLevelChanged();
                    }
                    RaisePropertyChanged(() => MinimumReorderLevel);
                }
            }
        }

        /// <summary>
        /// Stored independently of MinimumReorderLevel. Neither of its hooks does any work.
        /// </summary>
        public int? MaximumReorderLevel
        {
            get
            {
                return Entity != null ? Entity.MaximumReorderLevel : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnMaximumReorderLevelChanging(ref value);
                    if (!Equals(Entity.MaximumReorderLevel, value))
                    {
                        Entity.MaximumReorderLevel = value;
                        AddConditionalIsDirty();
                        OnMaximumReorderLevelChanged();
                    }
                    RaisePropertyChanged(() => MaximumReorderLevel);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so it reads false both with no Entity and with a false stored value.
        /// </summary>
        public bool IsSpareImageAvailable
        {
            get
            {
                return Entity != null ? Entity.IsSpareImageAvailable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsSpareImageAvailableChanging(ref value);
                    if (!Equals(Entity.IsSpareImageAvailable, value))
                    {
                        Entity.IsSpareImageAvailable = value;
                        AddConditionalIsDirty();
                        OnIsSpareImageAvailableChanged();
                    }
                    RaisePropertyChanged(() => IsSpareImageAvailable);
                }
            }
        }

        /// <summary>
        /// Here this is only an entity flag. Setting it true writes the value and calls
        /// AddConditionalIsDirty, and nothing in this class removes or hides the row.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Plain pass-through. Nothing in this class checks it against CatalogueName.
        /// </summary>
        public string CatalogueItemId
        {
            get
            {
                return Entity != null ? Entity.CatalogueItemId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCatalogueItemIdChanging(ref value);
                    if (!Equals(Entity.CatalogueItemId, value))
                    {
                        Entity.CatalogueItemId = value;
                        AddConditionalIsDirty();
                        OnCatalogueItemIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogueItemId);
                }
            }
        }

        /// <summary>
        /// Free text with no rule. It changes only by direct assignment.
        /// </summary>
        public string CatalogueName
        {
            get
            {
                return Entity != null ? Entity.CatalogueName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCatalogueNameChanging(ref value);
                    if (!Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                        OnCatalogueNameChanged();
                    }
                    RaisePropertyChanged(() => CatalogueName);
                }
            }
        }

        /// <summary>
        /// No rule requires WeightMeasurementUnitId when a weight is given. The two are set
        /// independently.
        /// </summary>
        public decimal? Weight
        {
            get
            {
                return Entity != null ? Entity.Weight : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    OnWeightChanging(ref value);
                    if (!Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                        OnWeightChanged();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        /// <summary>
        /// A string pass-through with no lookup selection feeding it, unlike MeasurementUnit.
        /// </summary>
        public string WeightMeasurementUnitId
        {
            get
            {
                return Entity != null ? Entity.WeightMeasurementUnitId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnWeightMeasurementUnitIdChanging(ref value);
                    if (!Equals(Entity.WeightMeasurementUnitId, value))
                    {
                        Entity.WeightMeasurementUnitId = value;
                        AddConditionalIsDirty();
                        OnWeightMeasurementUnitIdChanged();
                    }
                    RaisePropertyChanged(() => WeightMeasurementUnitId);
                }
            }
        }

        /// <summary>
        /// Uses the same decimal comparison as HarmonizedWeight, so a change of scale alone, such
        /// as 3.0 to 3.00, is not written.
        /// </summary>
        public decimal? Volume
        {
            get
            {
                return Entity != null ? Entity.Volume : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    OnVolumeChanging(ref value);
                    if (!Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                        OnVolumeChanged();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }

        /// <summary>
        /// Forwards to the entity member of exactly this name. Any binding path must use the same
        /// spelling.
        /// </summary>
        public string VolumeMeasuementUnitId
        {
            get
            {
                return Entity != null ? Entity.VolumeMeasuementUnitId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVolumeMeasuementUnitIdChanging(ref value);
                    if (!Equals(Entity.VolumeMeasuementUnitId, value))
                    {
                        Entity.VolumeMeasuementUnitId = value;
                        AddConditionalIsDirty();
                        OnVolumeMeasuementUnitIdChanged();
                    }
                    RaisePropertyChanged(() => VolumeMeasuementUnitId);
                }
            }
        }

        /// <summary>
        /// One of three separate shelf-life fields. Setting it does not touch
        /// MlaIdShelfLifeDuration or ShelfLifeDurationUnit.
        /// </summary>
        public int? ShelfLifeDuration
        {
            get
            {
                return Entity != null ? Entity.ShelfLifeDuration : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnShelfLifeDurationChanging(ref value);
                    if (!Equals(Entity.ShelfLifeDuration, value))
                    {
                        Entity.ShelfLifeDuration = value;
                        AddConditionalIsDirty();
                        OnShelfLifeDurationChanged();
                    }
                    RaisePropertyChanged(() => ShelfLifeDuration);
                }
            }
        }

        /// <summary>
        /// No lookup selection writes this property and no rule reads it, so it stays as assigned.
        /// </summary>
        public string MlaIdShelfLifeDuration
        {
            get
            {
                return Entity != null ? Entity.MlaIdShelfLifeDuration : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdShelfLifeDurationChanging(ref value);
                    if (!Equals(Entity.MlaIdShelfLifeDuration, value))
                    {
                        Entity.MlaIdShelfLifeDuration = value;
                        AddConditionalIsDirty();
                        OnMlaIdShelfLifeDurationChanged();
                    }
                    RaisePropertyChanged(() => MlaIdShelfLifeDuration);
                }
            }
        }

        /// <summary>
        /// Independent of the other two shelf-life fields. No rule ties a unit to a duration.
        /// </summary>
        public string ShelfLifeDurationUnit
        {
            get
            {
                return Entity != null ? Entity.ShelfLifeDurationUnit : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnShelfLifeDurationUnitChanging(ref value);
                    if (!Equals(Entity.ShelfLifeDurationUnit, value))
                    {
                        Entity.ShelfLifeDurationUnit = value;
                        AddConditionalIsDirty();
                        OnShelfLifeDurationUnitChanged();
                    }
                    RaisePropertyChanged(() => ShelfLifeDurationUnit);
                }
            }
        }

        /// <summary>
        /// Pass-through int?. Nothing here relates it to AverageLeadTimeInDays.
        /// </summary>
        public int? LeadDays
        {
            get
            {
                return Entity != null ? Entity.LeadDays : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnLeadDaysChanging(ref value);
                    if (!Equals(Entity.LeadDays, value))
                    {
                        Entity.LeadDays = value;
                        AddConditionalIsDirty();
                        OnLeadDaysChanged();
                    }
                    RaisePropertyChanged(() => LeadDays);
                }
            }
        }

        /// <summary>
        /// An int? with no range check. Negative values are stored as given.
        /// </summary>
        public int? ConsumptionRate
        {
            get
            {
                return Entity != null ? Entity.ConsumptionRate : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnConsumptionRateChanging(ref value);
                    if (!Equals(Entity.ConsumptionRate, value))
                    {
                        Entity.ConsumptionRate = value;
                        AddConditionalIsDirty();
                        OnConsumptionRateChanged();
                    }
                    RaisePropertyChanged(() => ConsumptionRate);
                }
            }
        }

        /// <summary>
        /// Stored as given, and neither hook does any work.
        /// </summary>
        public int? AverageLeadTimeInDays
        {
            get
            {
                return Entity != null ? Entity.AverageLeadTimeInDays : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    OnAverageLeadTimeInDaysChanging(ref value);
                    if (!Equals(Entity.AverageLeadTimeInDays, value))
                    {
                        Entity.AverageLeadTimeInDays = value;
                        AddConditionalIsDirty();
                        OnAverageLeadTimeInDaysChanged();
                    }
                    RaisePropertyChanged(() => AverageLeadTimeInDays);
                }
            }
        }

        /// <summary>
        /// Required by its rule in CreateValidations. It is usually filled from
        /// SelectedPartTypeId.AttributeId, but a direct assignment does not update
        /// SelectedPartTypeId.
        /// </summary>
        public string PartTypeId
        {
            get
            {
                return Entity != null ? Entity.PartTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPartTypeIdChanging(ref value);
                    if (!Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                        OnPartTypeIdChanged();
                    }
                    RaisePropertyChanged(() => PartTypeId);
                }
            }
        }

        /// <summary>
        /// Non-nullable flag. No rule here makes RentedCompanyName or RentedCompanyId depend on it.
        /// </summary>
        public bool IsRented
        {
            get
            {
                return Entity != null ? Entity.IsRented : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsRentedChanging(ref value);
                    if (!Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                        OnIsRentedChanged();
                    }
                    RaisePropertyChanged(() => IsRented);
                }
            }
        }

        /// <summary>
        /// Non-nullable flag, stored as given with empty hooks.
        /// </summary>
        public bool TrackSerialNumber
        {
            get
            {
                return Entity != null ? Entity.TrackSerialNumber : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnTrackSerialNumberChanging(ref value);
                    if (!Equals(Entity.TrackSerialNumber, value))
                    {
                        Entity.TrackSerialNumber = value;
                        AddConditionalIsDirty();
                        OnTrackSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => TrackSerialNumber);
                }
            }
        }

        /// <summary>
        /// Set independently of RentedCompanyId. Nothing here keeps the name and the id in step.
        /// </summary>
        public string RentedCompanyName
        {
            get
            {
                return Entity != null ? Entity.RentedCompanyName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRentedCompanyNameChanging(ref value);
                    if (!Equals(Entity.RentedCompanyName, value))
                    {
                        Entity.RentedCompanyName = value;
                        AddConditionalIsDirty();
                        OnRentedCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => RentedCompanyName);
                }
            }
        }

        /// <summary>
        /// Pass-through string with no rule.
        /// </summary>
        public string RentedCompanyId
        {
            get
            {
                return Entity != null ? Entity.RentedCompanyId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRentedCompanyIdChanging(ref value);
                    if (!Equals(Entity.RentedCompanyId, value))
                    {
                        Entity.RentedCompanyId = value;
                        AddConditionalIsDirty();
                        OnRentedCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => RentedCompanyId);
                }
            }
        }

        /// <summary>
        /// Pass-through string. No lookup on this wrapper writes it.
        /// </summary>
        public string EncIdRefrigerantType
        {
            get
            {
                return Entity != null ? Entity.EncIdRefrigerantType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnEncIdRefrigerantTypeChanging(ref value);
                    if (!Equals(Entity.EncIdRefrigerantType, value))
                    {
                        Entity.EncIdRefrigerantType = value;
                        AddConditionalIsDirty();
                        OnEncIdRefrigerantTypeChanged();
                    }
                    RaisePropertyChanged(() => EncIdRefrigerantType);
                }
            }
        }

        /// <summary>
        /// Free text with no rule or hook.
        /// </summary>
        public string SubstanceName
        {
            get
            {
                return Entity != null ? Entity.SubstanceName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSubstanceNameChanging(ref value);
                    if (!Equals(Entity.SubstanceName, value))
                    {
                        Entity.SubstanceName = value;
                        AddConditionalIsDirty();
                        OnSubstanceNameChanged();
                    }
                    RaisePropertyChanged(() => SubstanceName);
                }
            }
        }

        /// <summary>
        /// Pass-through string with no rule.
        /// </summary>
        public string VlkIdCatalogSource
        {
            get
            {
                return Entity != null ? Entity.VlkIdCatalogSource : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdCatalogSourceChanging(ref value);
                    if (!Equals(Entity.VlkIdCatalogSource, value))
                    {
                        Entity.VlkIdCatalogSource = value;
                        AddConditionalIsDirty();
                        OnVlkIdCatalogSourceChanged();
                    }
                    RaisePropertyChanged(() => VlkIdCatalogSource);
                }
            }
        }

        /// <summary>
        /// The last entity-backed property. Like the others, it is stored only when it differs and
        /// Entity is present.
        /// </summary>
        public string CatalogItemSourceId
        {
            get
            {
                return Entity != null ? Entity.CatalogItemSourceId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCatalogItemSourceIdChanging(ref value);
                    if (!Equals(Entity.CatalogItemSourceId, value))
                    {
                        Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                        OnCatalogItemSourceIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogItemSourceId);
                }
            }
        }

        #region Additional Properties

        /// <summary>
        /// The properties from here down are held on the wrapper only. They are not written to
        /// Entity and do not call AddConditionalIsDirty. MVVM Light's Set raises PropertyChanged
        /// only when the value differs.
        /// </summary>
        private string _locationDescription;
        /// <summary>
        /// The value lives only in _locationDescription, so reading or copying Entity alone does
        /// not carry the location.
        /// </summary>
        public string LocationDescription
        {
            get { return _locationDescription; }
            // LocationDescription raises change notification through Set, which lets the
            // LocationDescription rule registered in CreateValidations re-evaluate.
            set { Set(() => LocationDescription, ref _locationDescription, value); }
        }

        private MaintenanceAttributeLookupViewModel _selectedCondition;
        /// <summary>
        /// A plain holder with no effect on entity fields. Cleanup calls the held lookup's Cleanup
        /// before clearing it.
        /// </summary>
        public MaintenanceAttributeLookupViewModel SelectedCondition
        {
            get { return _selectedCondition; }
            set { Set(() => SelectedCondition, ref _selectedCondition, value); }
        }

        private Lookup _selectedCriticality;
        public Lookup SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                // Set reports a change only when the default equality comparer sees the lookups as
                // different. Reselecting the same instance therefore does not rewrite IsCritical.
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    // IsCritical becomes true only when the selected lookup's Description is
                    // exactly "Yes" (case-sensitive). A null selection or any other text writes
                    // false, so after a selection change IsCritical is never left null. This runs
                    // only when Set reports an actual change.
                    IsCritical = SelectedCriticality != null && SelectedCriticality.Description == "Yes";
                }
            }
        }

        private string _mlaId;
        /// <summary>
        /// Wrapper-only string. This class never writes it to Entity or reads it anywhere else.
        /// </summary>
        public string MlaId
        {
            get { return _mlaId; }
            set { Set(() => MlaId, ref _mlaId, value); }
        }

        private string _pltId;
        /// <summary>
        /// Wrapper-only string, held and notified through Set, with no effect on the entity.
        /// </summary>
        public string PltId
        {
            get { return _pltId; }
            set { Set(() => PltId, ref _pltId, value); }
        }

        /// <summary>
        /// Quantity is kept on the wrapper and is not mapped to an entity field.
        /// </summary>
        private int? _quantity;
        public int? Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                // Set compares the int? values, so assigning 5 over 5 raises nothing.
                Set(() => Quantity, ref _quantity, value);
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Wrapper-only row state. Nothing in this class reads or sets it.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        private bool _isInvalid;
        /// <summary>
        /// Separate from the Is...Valid flags. CheckIsDataBeyondMaxLimit and the rules never set
        /// it.
        /// </summary>
        public bool IsInvalid
        {
            get { return _isInvalid; }
            set { Set(() => IsInvalid, ref _isInvalid, value); }
        }

        private bool _showDuplicateAlert;
        /// <summary>
        /// Wrapper-only flag. This class never writes it.
        /// </summary>
        public bool ShowDuplicateAlert
        {
            get { return _showDuplicateAlert; }
            set { Set(() => ShowDuplicateAlert, ref _showDuplicateAlert, value); }
        }

        private bool _duplicateInImportedList;
        /// <summary>
        /// Wrapper-only flag, held and notified through Set, with no link to ShowDuplicateAlert in
        /// this class.
        /// </summary>
        public bool DuplicateInImportedList
        {
            get { return _duplicateInImportedList; }
            set { Set(() => DuplicateInImportedList, ref _duplicateInImportedList, value); }
        }

        private Lookup _selectedMeasurementUnit;
        public Lookup SelectedMeasurementUnit
        {
            get
            {
                return _selectedMeasurementUnit;
            }
            set
            {
                // This branch runs only when Set reports that the lookup reference changed.
                if (Set(() => SelectedMeasurementUnit, ref _selectedMeasurementUnit, value))
                {
                    // A null selection leaves the previous MeasurementUnit in place instead of
                    // clearing it, so deselecting does not blank the stored unit.
                    if (SelectedMeasurementUnit != null)
                    {
                        // The lookup's Identifier goes through the MeasurementUnit setter. The
                        // entity is written, AddConditionalIsDirty is called, and the
                        // MeasurementUnit rule sees a non-blank value whenever Identifier is
                        // non-blank.
                        this.MeasurementUnit = SelectedMeasurementUnit.Identifier;
                    }
                }
            }
        }

        private EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup _selectedOperationalMinumumType;
        public EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup SelectedOperationalMinimumType
        {
            get { return _selectedOperationalMinumumType; }
            set
            {
                // Only an actual change of lookup reaches the copy below, so reselecting the same
                // lookup leaves MlaIdOperationType as it is, even if it was edited directly.
                if (Set(() => SelectedOperationalMinimumType, ref _selectedOperationalMinumumType, value))
                {
                    // A null selection keeps the previous MlaIdOperationType. A non-null one goes
                    // through the MlaIdOperationType setter, so it re-evaluates
                    // IsOperationalImpactValid.
                    if (SelectedOperationalMinimumType != null)
                    {
                        // If the new AttributeId equals the stored MlaIdOperationType, the setter
                        // skips its Changed hook, and IsOperationalImpactValid keeps its current
                        // value.
                        this.MlaIdOperationType = SelectedOperationalMinimumType.AttributeId;
                    }
                }
            }
        }

        private EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup _selectedPartTypeId;
        public EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup SelectedPartTypeId
        {
            get { return _selectedPartTypeId; }
            set
            {
                if (Set(() => SelectedPartTypeId, ref _selectedPartTypeId, value))
                {
                    // A null selection keeps the previous PartTypeId. Only a non-null lookup
                    // overwrites it.
                    if (SelectedPartTypeId != null)
                    {
                        // AttributeId goes through the PartTypeId setter. A blank AttributeId
                        // still writes the entity, and the Part type rule then reports it.
                        this.PartTypeId = SelectedPartTypeId.AttributeId;
                    }
                }
            }
        }

        /// <summary>
        /// This flag defaults to false until CheckIsDataBeyondMaxLimit first runs, and only that
        /// method changes it. The same holds for the other Is...Valid and ...LengthBeyondLimit
        /// flags below.
        /// </summary>
        private bool _isPartNameValid;
        public bool IsPartNameValid
        {
            get { return _isPartNameValid; }
        }

        private bool _isPartNameLengthBeyondLimit;
        /// <summary>
        /// After any call to CheckIsDataBeyondMaxLimit this is the inverse of IsPartNameValid.
        /// Before the first call both are false.
        /// </summary>
        public bool IsPartNameLengthBeyondLimit
        {
            get { return _isPartNameLengthBeyondLimit; }
        }

        private bool _isMakerReferenceNumberValid;
        /// <summary>
        /// False until the first CheckIsDataBeyondMaxLimit call, so binding to this before that
        /// call shows the reference as invalid.
        /// </summary>
        public bool IsMakerReferenceNumberValid
        {
            get { return _isMakerReferenceNumberValid; }
        }

        private bool _isMakerReferenceNumberLengthBeyondLimit;
        /// <summary>
        /// Set true only when the trimmed maker reference is over 50 characters, and cleared on
        /// every later call that finds it within the limit.
        /// </summary>
        public bool IsMakerReferenceNumberLengthBeyondLimit
        {
            get { return _isMakerReferenceNumberLengthBeyondLimit; }
        }

        private bool _isDrawingPositionValid;
        /// <summary>
        /// A blank drawing position leaves this true after a check, because blank is allowed for
        /// this field.
        /// </summary>
        public bool IsDrawingPositionValid
        {
            get { return _isDrawingPositionValid; }
        }

        private bool _isDrawingPositionLengthBeyondLimit;
        /// <summary>
        /// Inverse of IsDrawingPositionValid once checked.
        /// </summary>
        public bool IsDrawingPositionLengthBeyondLimit
        {
            get { return _isDrawingPositionLengthBeyondLimit; }
        }

        private bool _isPlateSheetNumberValid;
        /// <summary>
        /// Like IsDrawingPositionValid, true for a blank value after a check.
        /// </summary>
        public bool IsPlateSheetNumberValid
        {
            get { return _isPlateSheetNumberValid; }
        }

        private bool _isPlateSheetNumberLengthBeyondLimit;
        /// <summary>
        /// Set only when the trimmed plate sheet number is over 50 characters.
        /// </summary>
        public bool IsPlateSheetNumberLengthBeyondLimit
        {
            get { return _isPlateSheetNumberLengthBeyondLimit; }
        }

        private bool _isLocationValid;
        /// <summary>
        /// Reflects LocationDescription on the wrapper, not any entity field.
        /// </summary>
        public bool IsLocationValid
        {
            get { return _isLocationValid; }
        }

        private bool _isLocationLengthBeyondLimit;
        /// <summary>
        /// Set only when the trimmed LocationDescription is over 60 characters.
        /// </summary>
        public bool IsLocationLengthBeyondLimit
        {
            get { return _isLocationLengthBeyondLimit; }
        }

        /// <summary>
        /// This message is empty until CheckIsDataBeyondMaxLimit sets it. It holds only the length
        /// message, never the blank-name message.
        /// </summary>
        private string _partNameValidationMessage;
        public string PartNameValidationMessage
        {
            get
            {
                return _partNameValidationMessage;
            }
        }

        /// <summary>
        /// The field has no initializer, so the getter returns null until the first
        /// CheckIsDataBeyondMaxLimit call, and an empty string after any passing check.
        /// </summary>
        private string _makersRefNoValidationMessage;
        public string MakersRefNoValidationMessage
        {
            get
            {
                return _makersRefNoValidationMessage;
            }
        }

        private string _drawingPositionValidationMessage;
        /// <summary>
        /// Holds either the drawing position length message or an empty string once checked, and
        /// null before that.
        /// </summary>
        public string DrawingPositionValidationMessage
        {
            get
            {
                return _drawingPositionValidationMessage;
            }
        }

        private string _plateSheetNumberValidationMessage;
        /// <summary>
        /// Holds the plate sheet number length message or an empty string after a check.
        /// </summary>
        public string PlateSheetNumberValidationMessage
        {
            get
            {
                return _plateSheetNumberValidationMessage;
            }
        }

        private string _locationValidationMessage;
        /// <summary>
        /// Holds the location length message or an empty string after a check.
        /// </summary>
        public string LocationValidationMessage
        {
            get
            {
                return _locationValidationMessage;
            }
        }

        private string _partTypeValidationMessage;
        public string PartTypeValidationMessage
        {
            get { return _partTypeValidationMessage; }
        }

        private string _measurementUnitValidationMessage;
        public string MeasurementUnitValidationMessage
        {
            get { return _measurementUnitValidationMessage; }
        }

        private string _technicalMinStockValidationMessage;
        public string TechnicalMinStockValidationMessage
        {
            get { return _technicalMinStockValidationMessage; }
        }

        private string _operationalMinStockValidationMessage;
        public string OperationalMinStockValidationMessage
        {
            get { return _operationalMinStockValidationMessage; }
        }

        private string _operationalImpactValidationMessage;
        public string OperationalImpactValidationMessage
        {
            get { return _operationalMinStockValidationMessage; }
        }

        /// <summary>
        /// This flag is public and settable, but the shown code sets it only from the two
        /// operational-impact handlers and from OnInitialised.
        /// </summary>
        private bool _isOperationalImpactValid;
        public bool IsOperationalImpactValid
        {
            get { return _isOperationalImpactValid; }
            // Set raises PropertyChanged only on a real flip, so recomputing the same result
            // causes no notification.
            set { Set(() => IsOperationalImpactValid, ref _isOperationalImpactValid, value); }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// A new VesselInventory is always created here, so Entity is non-null for rows built this
        /// way. OnCreated runs before OnInitialised, and validations are registered last.
        /// </summary>
        public BulkImportVesselInventoryViewModel(INavigationContext context, bool isMarkDirty)
            : base(new VesselInventory(), context, true, isMarkDirty, true)
        {
            // OnCreated has an empty body, so no work happens between the base constructor and
            // OnInitialised.
            OnCreated();
            // Runs after the base call has received the new VesselInventory, so the flag
            // assignment and rule registration happen with Entity present.
            OnInitialised();
        }

        /// <summary>
        /// This constructor assigns no entity here. While Entity is null, every entity-backed
        /// getter returns its type default and every setter does nothing.
        /// </summary>
        public BulkImportVesselInventoryViewModel()
        {
            // The branch is empty. This constructor never calls OnInitialised, so no rules are
            // registered and IsOperationalImpactValid keeps its default of false.
            if (IsInDesignMode)
            {
                // Create design time view model
            }
        }

        #endregion

        #region OnCreated and OnInitialised

        /// <summary>
        /// Use this to add code that is executed after all constructors, if any, have completed their work
        /// or Entity property has been assigned to an object instance.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Use this to add code that is executed after Entity properties is initialized/assigned either using an instance of business entity or new instance is created.
        /// </summary>
        private void OnInitialised()
        {
            // The flag starts true so that a fresh row, with no operational minimum yet, is not
            // shown as invalid before any edit. It is set before CreateValidations registers its
            // rules.
            IsOperationalImpactValid = true;
            // Called once per instance from the parameterized constructor. Calling it again would
            // call AddPropertyValidation a second time for every property.
            CreateValidations();
        }

        #endregion

        #region OnChanging and OnChanged function

        /// <summary>
        /// Each pair is called only from its own property's setter. Only
        /// OnOperationalMinimumStockChanged and OnMlaIdOperationTypeChanged have bodies, so every
        /// other edit does no more after AddConditionalIsDirty.
        /// </summary>
        private void OnVivIdChanging(ref string value) { }
        private void OnVivIdChanged() { }
        private void OnVesIdChanging(ref string value) { }
        private void OnVesIdChanged() { }
        private void OnParIdChanging(ref string value) { }
        private void OnParIdChanged() { }
        private void OnIsConsumableChanging(ref bool value) { }
        private void OnIsConsumableChanged() { }
        private void OnVesselInventoryNameChanging(ref string value) { }
        private void OnVesselInventoryNameChanged() { }
        private void OnMakerReferenceNumberChanging(ref string value) { }
        private void OnMakerReferenceNumberChanged() { }
        private void OnDrawingPositionChanging(ref string value) { }
        private void OnDrawingPositionChanged() { }
        private void OnPlateSheetNumberChanging(ref string value) { }
        private void OnPlateSheetNumberChanged() { }
        private void OnIsCertificateRequiredChanging(ref bool? value) { }
        private void OnIsCertificateRequiredChanged() { }
        private void OnCertificateNameChanging(ref string value) { }
        private void OnCertificateNameChanged() { }
        private void OnIsDangerousGoodsChanging(ref bool? value) { }
        private void OnIsDangerousGoodsChanged() { }
        private void OnDangerousGoodsChanging(ref string value) { }
        private void OnDangerousGoodsChanged() { }
        private void OnDglIdChanging(ref string value) { }
        private void OnDglIdChanged() { }
        private void OnHarmonizedNumberChanging(ref string value) { }
        private void OnHarmonizedNumberChanged() { }
        private void OnHarmonizedWeightChanging(ref decimal? value) { }
        private void OnHarmonizedWeightChanged() { }
        private void OnEstimatedCostChanging(ref decimal? value) { }
        private void OnEstimatedCostChanged() { }
        private void OnLastPurchaseDateChanging(ref DateTime? value) { }
        private void OnLastPurchaseDateChanged() { }
        private void OnAverageCostChanging(ref decimal? value) { }
        private void OnAverageCostChanged() { }
        private void OnIncludeInStockReportChanging(ref bool? value) { }
        private void OnIncludeInStockReportChanged() { }
        private void OnCommentsChanging(ref string value) { }
        private void OnCommentsChanged() { }
        private void OnRemainingOnBoardChanging(ref int? value) { }
        private void OnRemainingOnBoardChanged() { }

        private void OnMeasurementUnitChanging(ref string value) { }
        private void OnMeasurementUnitChanged() { }
        private void OnIsCriticalChanging(ref bool? value) { }
        private void OnIsCriticalChanged() { }
        private void OnMinimumStockChanging(ref int? value) { }
        private void OnMinimumStockChanged() { }
        private void OnRecommendedROBChanging(ref int? value) { }
        private void OnRecommendedROBChanged() { }
        private void OnIsTechnicalCriticalChanging(ref bool? value) { }
        private void OnIsTechnicalCriticalChanged() { }
        private void OnTechnicalMinimumStockChanging(ref int? value) { }
        private void OnTechnicalMinimumStockChanged() { }
        private void OnIsOperationalCriticalChanging(ref bool? value) { }
        private void OnIsOperationalCriticalChanged() { }
        private void OnOperationalMinimumStockChanging(ref int? value) { }
        /// <summary>
        /// Runs only when the stored value actually changes. Assigning the same
        /// OperationalMinimumStock again does not recompute IsOperationalImpactValid.
        /// </summary>
        private void OnOperationalMinimumStockChanged()
        {
            // Resetting first keeps this handler in step with OnMlaIdOperationTypeChanged, so
            // whichever side changes last decides the flag.
            IsOperationalImpactValid = true;

            // This is the same rule as OnMlaIdOperationTypeChanged, re-run from the other side of
            // the pair. A null OperationalMinimumStock makes the lifted comparison "> 0" false, so
            // a row with no operational minimum always counts as valid.
            if (OperationalMinimumStock > 0 && string.IsNullOrWhiteSpace(MlaIdOperationType))
            {
                IsOperationalImpactValid = false;
            }
        }
        private void OnMinimumReorderLevelChanging(ref int? value) { }
        private void OnMinimumReorderLevelChanged() { }
        private void OnMaximumReorderLevelChanging(ref int? value) { }
        private void OnMaximumReorderLevelChanged() { }
        private void OnIsSpareImageAvailableChanging(ref bool value) { }
        private void OnIsSpareImageAvailableChanged() { }
        private void OnIsDeletedChanging(ref bool value) { }
        private void OnIsDeletedChanged() { }
        private void OnCatalogueItemIdChanging(ref string value) { }
        private void OnCatalogueItemIdChanged() { }
        private void OnCatalogueNameChanging(ref string value) { }
        private void OnCatalogueNameChanged() { }
        private void OnWeightChanging(ref decimal? value) { }
        private void OnWeightChanged() { }
        private void OnWeightMeasurementUnitIdChanging(ref string value) { }
        private void OnWeightMeasurementUnitIdChanged() { }
        private void OnVolumeChanging(ref decimal? value) { }
        private void OnVolumeChanged() { }
        private void OnVolumeMeasuementUnitIdChanging(ref string value) { }
        private void OnVolumeMeasuementUnitIdChanged() { }
        private void OnShelfLifeDurationChanging(ref int? value) { }
        private void OnShelfLifeDurationChanged() { }
        private void OnMlaIdShelfLifeDurationChanging(ref string value) { }
        private void OnMlaIdShelfLifeDurationChanged() { }
        private void OnShelfLifeDurationUnitChanging(ref string value) { }
        private void OnShelfLifeDurationUnitChanged() { }
        private void OnLeadDaysChanging(ref int? value) { }
        private void OnLeadDaysChanged() { }
        private void OnConsumptionRateChanging(ref int? value) { }
        private void OnConsumptionRateChanged() { }
        private void OnAverageLeadTimeInDaysChanging(ref int? value) { }
        private void OnAverageLeadTimeInDaysChanged() { }
        private void OnPartTypeIdChanging(ref string value) { }
        private void OnPartTypeIdChanged() { }
        private void OnIsRentedChanging(ref bool value) { }
        private void OnIsRentedChanged() { }
        private void OnTrackSerialNumberChanging(ref bool value) { }
        private void OnTrackSerialNumberChanged() { }
        private void OnRentedCompanyNameChanging(ref string value) { }
        private void OnRentedCompanyNameChanged() { }
        private void OnRentedCompanyIdChanging(ref string value) { }
        private void OnRentedCompanyIdChanged() { }
        private void OnEncIdRefrigerantTypeChanging(ref string value) { }
        private void OnEncIdRefrigerantTypeChanged() { }
        private void OnSubstanceNameChanging(ref string value) { }
        private void OnSubstanceNameChanged() { }
        private void OnVlkIdCatalogSourceChanging(ref string value) { }
        private void OnVlkIdCatalogSourceChanged() { }
        private void OnCatalogItemSourceIdChanging(ref string value) { }
        private void OnCatalogItemSourceIdChanged() { }

        #endregion

        #region Validations

        /// <summary>
        /// Registers ten rules, each pairing a property with a lambda that returns a message or
        /// string.Empty. Each lambda reads current values through the getters when it is invoked,
        /// not when it is registered, so it always sees later edits.
        /// </summary>
        private void CreateValidations()
        {
            // The rule reads MinimumStock, and its messages call that value the technical minimum.
            // It applies only when IsCritical is true; a null or false IsCritical returns no error
            // whatever MinimumStock holds. For example, critical with 0 gives "greater than zero",
            // and critical with null gives "cannot be blank".
            AddPropertyValidation(() => MinimumStock, () =>
            {
                // IsCritical == true is written out as HasValue plus Value, so a null IsCritical
                // skips the block without throwing.
                if (IsCritical.HasValue && IsCritical.Value)
                {
                    // A null MinimumStock is tested first, because the lifted "<= 0" comparison
                    // would be false for null and would let a blank value pass.
                    if (!MinimumStock.HasValue)
                    {
                        return "Technical minimum cannot be blank.";
                    }

                    // A value of zero or below is rejected only for critical rows.
                    if (MinimumStock <= 0)
                    {
                        return "Technical minimum should be greater than zero.";
                    }

                    // Critical rows with a positive MinimumStock, for example 1, pass.
                    return string.Empty;
                }

                return string.Empty;
            });

            // Whitespace is checked before length, so "   " gives the blank message and never the
            // length one.
            AddPropertyValidation(() => VesselInventoryName, () =>
            {
                // The part name is required, and its length limit is 100 counted after Trim. A
                // value made only of whitespace is reported as blank, not as too long.
                if (string.IsNullOrWhiteSpace(VesselInventoryName))
                {
                    return "Part name cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(VesselInventoryName) && VesselInventoryName.Trim().Length > 100)
                {
                    return "Part name max length should be less than or equal to 100.";
                }

                return string.Empty;
            });

            // Same shape as the part name rule, but with the 50-character limit.
            AddPropertyValidation(() => MakerReferenceNumber, () =>
            {
                // The maker reference is required, and its limit is 50 counted after Trim. A
                // trimmed length of exactly 50 passes.
                if (string.IsNullOrWhiteSpace(MakerReferenceNumber))
                {
                    return "Maker reference number cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(MakerReferenceNumber) && MakerReferenceNumber.Trim().Length > 50)
                {
                    return "Maker reference number max length should be less than 50";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => MeasurementUnit, () =>
            {
                // The unit is required. It is normally filled through SelectedMeasurementUnit.
                if (string.IsNullOrWhiteSpace(MeasurementUnit))
                {
                    // Whitespace-only text also counts as blank.
                    return "Measurement unit cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => OperationalMinimumStock, () =>
            {
                // Both comparisons are lifted over int?, so if either value is null the check is
                // false and no message is returned. For example, operational 3 with technical 5
                // fails. Operational 0, 5 or 8 against technical 5 all pass, and so does
                // operational 3 when MinimumStock is null.
                if (OperationalMinimumStock > 0 && OperationalMinimumStock < MinimumStock)
                {
                    // For example, operational 2 against technical 4 returns this message, while
                    // operational 4 or 0 against technical 4 returns empty.
                    return "Operational minimum should be zero or greater than or equal to technical minimum.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => MlaIdOperationType, () =>
            {
                // This is the same condition that drives IsOperationalImpactValid. An operational
                // type is required only when OperationalMinimumStock is above zero.
                if (OperationalMinimumStock > 0 && string.IsNullOrWhiteSpace(MlaIdOperationType))
                {
                    // For example, operational 1 with a null type returns this message, and
                    // operational 0 with a null type passes.
                    return "Operational Impact cannot be empty.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => PartTypeId, () =>
            {
                // Blank or whitespace text fails. Any non-blank text passes without being checked
                // against the lookup list.
                if (string.IsNullOrWhiteSpace(PartTypeId))
                {
                    return "Part type cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => DrawingPosition, () =>
            {
                // Drawing position is optional: null, empty or whitespace passes, and only a
                // trimmed length above 50 fails.
                if (!string.IsNullOrWhiteSpace(DrawingPosition) && DrawingPosition.Trim().Length > 50)
                {
                    // For example, 51 non-space characters fail. Fifty characters followed by
                    // trailing spaces pass.
                    return "Drawing Position max length should be less than or equal to 50.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => PlateSheetNumber, () =>
            {
                // Plate sheet number is optional: only a trimmed length above 50 fails.
                if (!string.IsNullOrWhiteSpace(PlateSheetNumber) && PlateSheetNumber.Trim().Length > 50)
                {
                    // Null passes, so a cleared plate sheet number never produces a message.
                    return "Plate Sheet Number max length should be less than or equal to 50.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => LocationDescription, () =>
            {
                // LocationDescription lives on this wrapper, not on the entity. It is optional,
                // with a limit of 60 after Trim.
                if (!string.IsNullOrWhiteSpace(LocationDescription) && LocationDescription.Trim().Length > 60)
                {
                    // For example, 61 non-space characters fail, and exactly 60 pass.
                    return "Location max length should be less than or equal to 60.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// These flags and messages have get-only properties, so this method writes the backing
        /// fields and must raise PropertyChanged for each one itself. Without those raises,
        /// bindings would keep showing the old state. It checks length only, so a blank part name
        /// or maker reference passes here even though CreateValidations rejects it. Call it again
        /// after the values change, because nothing else refreshes these flags.
        /// </summary>
        public void CheckIsDataBeyondMaxLimit()
        {
            // A name of 120 visible characters sets the invalid state and the message. Shortening
            // it to 90 and calling again resets all three fields to the passing state.
            if (!string.IsNullOrWhiteSpace(VesselInventoryName) && VesselInventoryName.Trim().Length > 100)
            {
                _isPartNameValid = false;
                // Lengths are measured after Trim. For example, 101 characters where one is
                // trailing whitespace counts as 100 and passes.
                _isPartNameLengthBeyondLimit = true;
                _partNameValidationMessage = "Part name max length should be less than or equal to 100.";
            }
            else
            {
                _isPartNameValid = true;
                _isPartNameLengthBeyondLimit = false;
                _partNameValidationMessage = string.Empty;
            }

            // The three raises follow both branches, so bindings re-read these values whether the
            // state flipped or stayed the same.
            RaisePropertyChanged(() => this.IsPartNameValid);
            RaisePropertyChanged(() => this.IsPartNameLengthBeyondLimit);
            RaisePropertyChanged(() => this.PartNameValidationMessage);


            // For example, 51 non-space characters set the beyond-limit state, and exactly 50
            // leave it passing. Whitespace-only or null text counts as within the limit.
            if (!string.IsNullOrWhiteSpace(MakerReferenceNumber) && MakerReferenceNumber.Trim().Length > 50)
            {
                _isMakerReferenceNumberValid = false;
                _isMakerReferenceNumberLengthBeyondLimit = true;
                _makersRefNoValidationMessage = "Maker reference number max length should be less than 50";
            }
            else 
            {
                _isMakerReferenceNumberValid = true;
                _isMakerReferenceNumberLengthBeyondLimit = false;
                _makersRefNoValidationMessage = string.Empty;
            }

            // Raised after both branches, like the part name block, so each call refreshes all
            // three maker reference bindings.
            RaisePropertyChanged(() => this.IsMakerReferenceNumberValid);
            RaisePropertyChanged(() => this.IsMakerReferenceNumberLengthBeyondLimit);
            RaisePropertyChanged(() => this.MakersRefNoValidationMessage);


            // Same 50-character test as the DrawingPosition rule, so this block and that rule
            // agree on every value.
            if (!string.IsNullOrWhiteSpace(DrawingPosition) && DrawingPosition.Trim().Length > 50)
            {
                _isDrawingPositionValid = false;
                _isDrawingPositionLengthBeyondLimit = true;
                _drawingPositionValidationMessage = "Drawing Position max length should be less than or equal to 50.";
            }
            else
            {
                _isDrawingPositionValid = true;
                _isDrawingPositionLengthBeyondLimit = false;
                _drawingPositionValidationMessage = string.Empty;
            }

            // All three drawing position properties are raised together so that the flag and its
            // message stay consistent on screen.
            RaisePropertyChanged(() => this.IsDrawingPositionValid);
            RaisePropertyChanged(() => this.IsDrawingPositionLengthBeyondLimit);
            RaisePropertyChanged(() => this.DrawingPositionValidationMessage);


            // Same 50-character test as the PlateSheetNumber rule. For example, 55 characters with
            // five trailing spaces pass.
            if (!string.IsNullOrWhiteSpace(PlateSheetNumber) && PlateSheetNumber.Trim().Length > 50)
            {
                _isPlateSheetNumberValid = false;
                _isPlateSheetNumberLengthBeyondLimit = true;
                _plateSheetNumberValidationMessage = "Plate Sheet Number max length should be less than or equal to 50.";
            }
            else
            {
                _isPlateSheetNumberValid = true;
                _isPlateSheetNumberLengthBeyondLimit = false;
                _plateSheetNumberValidationMessage = string.Empty;
            }

            // Raised after both branches, so each call refreshes the plate sheet number flag and
            // message.
            RaisePropertyChanged(() => this.IsPlateSheetNumberValid);
            RaisePropertyChanged(() => this.IsPlateSheetNumberLengthBeyondLimit);
            RaisePropertyChanged(() => this.PlateSheetNumberValidationMessage);


            // The location check reads the wrapper-held LocationDescription, so the entity need
            // not contain a location for this check to run.
            if (!string.IsNullOrWhiteSpace(LocationDescription) && LocationDescription.Trim().Length > 60)
            {
                _isLocationValid = false;
                _isLocationLengthBeyondLimit = true;
                _locationValidationMessage = "Location max length should be less than or equal to 60.";
            }
            else
            {
                _isLocationLengthBeyondLimit = false;
                _isLocationValid = true;
                _locationValidationMessage = string.Empty;
            }

            // The location block ends the method, so all five fields have been refreshed and
            // announced once the method returns.
            RaisePropertyChanged(() => this.IsLocationValid);
            RaisePropertyChanged(() => this.IsLocationLengthBeyondLimit);
            RaisePropertyChanged(() => this.LocationValidationMessage);
        }

        #endregion

        #region Cleanups

        /// <summary>
        /// SelectedCondition is cleaned up before its reference is dropped. Assigning null to
        /// SelectedCriticality goes through its setter, which writes IsCritical = false to the
        /// entity and can mark the row dirty. base.Cleanup runs last, after this wrapper's own
        /// state has been released.
        /// </summary>
        public override void Cleanup()
        {
            // SelectedCondition is never assigned in this class, so it may still be null and is
            // checked first.
            if (SelectedCondition != null)
            {
                // Its own Cleanup runs while this property still refers to it, before the
                // reference is replaced.
                SelectedCondition.Cleanup();
                // Going through the setter raises PropertyChanged for SelectedCondition, so
                // bindings are told the value is now null.
                SelectedCondition = null;
            }

            if (SelectedCriticality != null)
            {
                // This runs the SelectedCriticality setter, not just a field reset, so it has the
                // IsCritical side effect described above.
                SelectedCriticality = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}
