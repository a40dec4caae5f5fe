/*
 * Wraps one PosEventFuelCorrectionDetail entity as an editable row for a fuel correction entry.
 * Most properties read and write the entity directly: a real change marks it dirty, and every set
 * raises a change notice. Generic columns hold the per-attribute values. SetColumns or
 * SetColumnListForSummary builds them, and SetAttibuteForSave turns the dirty ones back into
 * Entity.AttributeDetails, which must happen before ExecuteSave sends the entity.
 * GetCIIConsumptionDetails reloads stored attribute details from the marine service. Validation
 * combines field rules registered at construction with each column's own checks, and the date
 * rules depend on PrevReportDate and CurrentNoonDate, which the owner assigns.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.ViewModels.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using Newtonsoft.Json;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosEventFuelCorrectionDetailViewModel : BaseEntityWrapper<PosEventFuelCorrectionDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PosEventFuelCorrectionDetailViewModel(PosEventFuelCorrectionDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PosEventFuelCorrectionDetailViewModel(PosEventFuelCorrectionDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registering the rules here means every constructor that chains to this one,
            // including the column-taking one, has its field rules in place before any value is
            // edited or validated.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for an existing entity with the given adjustment columns.</summary>
        public PosEventFuelCorrectionDetailViewModel(PosEventFuelCorrectionDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty, IEnumerable<VoyageAdjustmentParameterGenricColumn> columns)
            : this(entity, context, isStartMarkingDirty)
        {
            // This runs after the chained constructor, so validations already exist when columns
            // are added. A null column sequence becomes null through the conditional call, and
            // SetColumns ignores it.
            SetColumns(columns?.ToList());
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PosEventFuelCorrectionDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PosEventFuelCorrectionDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new PosEventFuelCorrectionDetail(), context, true, isStartMarkingDirty, true)
        {
            // The new entity starts with every field at its default, so the blank-date,
            // blank-activity and blank-unit rules fail until the user fills them.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public PosEventFuelCorrectionDetailViewModel()
        {
        }

        /// <summary>
        /// Backs PlkIdUnit. The value lives only on this view-model and is never written to Entity.
        /// </summary>
        private string _plkIdUnit;
        /// <summary>
        /// Public field the owner assigns. Columns created by SetColumns call it through
        /// RaiseExternalChange whenever a parameter value changes, so the owner can react to edits
        /// inside the row.
        /// </summary>
        public Action ExternalChange;
        /// <summary>
        /// Owner-supplied check that receives this row and returns true for a duplicate. If it is
        /// left null, ValidateForDuplicateFuelCorrectionType treats every activity as repeated.
        /// </summary>
        public Func<PosEventFuelCorrectionDetailViewModel, bool> CheckForDuplicateFuelCorrectionType;        

        /// <summary>
        /// Stored attributes, kept apart from AttributeDetails. SetColumns reads values from it,
        /// and SetAttibuteForSave reuses its objects so their ids go back with a save.
        /// </summary>
        List<PosEventFuelCorrectionAttributeDetail> _attributeDetails;
        /// <summary>
        /// Holds the last non-null reply from GetCIIConsumptionDetails, which is the object the
        /// service returned, with fresh identifiers written onto it.
        /// </summary>
        PosFuelCorrectionDetail _posFuelCorrection;
        public Guid EquipmentUniqueId;

        DocumentDetailCollectionViewModel _distanceTravelledItems;
        DocumentDetailCollectionViewModel _consumptionItems;
        DocumentDetailCollectionViewModel _otherEvidenceItems;

        /// <summary>
        /// Backing store for Columns. Cleanup calls Cleanup on it and then drops it.
        /// </summary>
        SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn> _columns;

        /// <summary>
        /// Lower bound for the from and to date rules. It is set by the owner through
        /// PrevReportDate and never touches the entity.
        /// </summary>
        private DateTime? _prevReportDate;
        /// <summary>
        /// Upper bound for the same date rules, set through CurrentNoonDate.
        /// </summary>
        private DateTime? _currentNoonDate;

        #region Properties 

        /// <summary>
        /// Entity-backed setters share one pattern. With no Entity they do nothing and raise
        /// nothing. Otherwise they mark the entry dirty only when the value really differs, but
        /// they raise a change notice on every set, even when the value is the same.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Equality here compares values, not scale. So changing 12.5 to 12.50 counts as no change,
        /// and the entry is not marked dirty, although the notice is still raised.
        /// </summary>
        public decimal? FcdDistance
        {
            get { return Entity?.FcdDistance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FcdDistance, value))
                    {
                        Entity.FcdDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcdDistance);
                }
            }
        }

        public decimal? FcdStartReading
        {
            get { return Entity?.FcdStartReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FcdStartReading, value))
                    {
                        Entity.FcdStartReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcdStartReading);
                }
            }
        }

        public decimal? FcdEndReading
        {
            get { return Entity?.FcdEndReading; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FcdEndReading, value))
                    {
                        Entity.FcdEndReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcdEndReading);
                }
            }
        }
        /// <summary>
        /// Without an Entity the getter returns Guid.Empty rather than null, because the property
        /// is not nullable.
        /// </summary>
        public Guid UniqueIdenifier
        {
            get { return Entity?.UniqueIdenifier ?? new Guid(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdenifier, value))
                    {
                        Entity.UniqueIdenifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdenifier);
                }
            }
        }

        #endregion

        #region Position        

        /// <summary>
        /// The start and end latitude and longitude fields all follow the same setter pattern as
        /// the dates above and are stored separately on the entity.
        /// </summary>
        public decimal? StartLat1
        {
            get { return Entity?.StartLat1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLat1, value))
                    {
                        Entity.StartLat1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLat1);
                }
            }
        }

        public decimal? EndtLat1
        {
            get { return Entity?.EndtLat1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndtLat1, value))
                    {
                        Entity.EndtLat1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndtLat1);
                }
            }
        }

        public decimal? StartLat2
        {
            get { return Entity?.StartLat2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLat2, value))
                    {
                        Entity.StartLat2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLat2);
                }
            }
        }

        public decimal? EndLat2
        {
            get { return Entity?.EndLat2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLat2, value))
                    {
                        Entity.EndLat2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLat2);
                }
            }
        }

        public decimal? StartLong1
        {
            get { return Entity?.StartLong1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLong1, value))
                    {
                        Entity.StartLong1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLong1);
                }
            }
        }

        public decimal? EndtLong1
        {
            get { return Entity?.EndtLong1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndtLong1, value))
                    {
                        Entity.EndtLong1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndtLong1);
                }
            }
        }

        public decimal? StartLong2
        {
            get { return Entity?.StartLong2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLong2, value))
                    {
                        Entity.StartLong2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLong2);
                }
            }
        }

        public decimal? EndLong2
        {
            get { return Entity?.EndLong2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLong2, value))
                    {
                        Entity.EndLong2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLong2);
                }
            }
        }

        /// <summary>
        /// Without an Entity the getter returns DateTime.MinValue, the value of new DateTime().
        /// </summary>
        public DateTime UpdatedDate
        {
            get { return Entity?.UpdatedDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }
        #endregion

        private List<PosEventFuelCorrectionAttributeDetailViewModel> _equipmentList;

        private Guid _parentUniqueIdentifier;

        private string _plkIdFuelCorrectionParent;
        
        #region Overrides

        /// <summary>
        /// Every column is validated even after one fails, because x.Validate() is evaluated before
        /// the &amp;&amp; with isValid and so is never short-circuited. Each column then shows its
        /// own error. The result is true only when the base rules and all columns pass.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            // With no columns, only the base rules decide the result.
            if (Columns != null && Columns.Any())
            { Columns.ToList().ForEach(x => isValid = x.Validate() && isValid); }


            // The columns have already been validated above, so base.Validate() always runs as
            // well, and both column and field errors are shown together.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Saves through the vessel service. SetAttibuteForSave fills Entity.AttributeDetails, so
        /// it has to run before this for column values to go out with the entity.
        /// </summary>
        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<PosEventFuelCorrectionDetail>> ExecuteSave(PosEventFuelCorrectionDetail entity, CancellationToken token)
        {
            // The task is returned without awaiting, so any fault from the service call surfaces
            // to whoever awaits the save.
            return VMService.DataService.VesselServiceCoreAPI.SaveCIICorrectionDetail(entity, true, token);
        }

        

        /// <summary>
        /// Fetches the saved correction for this FcdId and VesId and copies its attribute details
        /// into AttributeDetails. A cancelled or failed call is swallowed, so the result stays null
        /// and AttributeDetails is left as it was; callers get no error.
        /// </summary>
        public async Task GetCIIConsumptionDetails(CancellationToken token)
        {
            // Starts as null, so a swallowed failure below leads straight past the result check
            // with nothing changed.
            PosFuelCorrectionDetail result = null;
            // The request carries the entity's current FcdId and VesId. With no Entity both are
            // null.
            PosFuelCorrectionRequest request = new PosFuelCorrectionRequest() { FcdId = FcdId, VesId = VesId };

            // Paired with RemoveIsBusy in the finally block, so the busy count stays balanced on
            // every path.
            AddIsBusy();
            try
            {
                // On success this is the only assignment to result.
                result = await VMService.DataService.SSMarineAPI.GetCIIFuelCorrectionDetails(request, token);

            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {

            }
            finally
            {
                // Busy is released in finally so a failing or cancelled fetch cannot leave the
                // screen stuck busy.
                RemoveIsBusy();
            }

            // A null reply, or a swallowed cancel or error, changes nothing on this row.
            if (result != null)
            {
                // The new object is replaced straight away, so _posFuelCorrection refers to the
                // returned object itself, and the identifiers set next are written onto the
                // service's result.
                _posFuelCorrection = new PosFuelCorrectionDetail();
                _posFuelCorrection = result;
                // Every loaded correction and each of its attributes gets a fresh UniqueIdenifier,
                // so two loads of the same record never share identifiers.
                _posFuelCorrection.UniqueIdenifier = Guid.NewGuid();
                // A reply with no attribute list keeps its new top-level identifier but copies
                // nothing.
                if (_posFuelCorrection.AttributeDetails != null)
                {
                    _posFuelCorrection.AttributeDetails.ForEach(x => x.UniqueIdenifier = Guid.NewGuid());
                }
                if (_posFuelCorrection != null && _posFuelCorrection.AttributeDetails != null)
                {
                    
                    // Attributes are copied only when the service answered for this entry's FcdId;
                    // a reply for another id leaves AttributeDetails untouched.
                    if (_posFuelCorrection.FcdId == FcdId)
                    {
                        // AttributeDetails is rebuilt as new objects, so later edits to them do
                        // not touch the fetched _posFuelCorrection. The meter readings come from
                        // FcaStartReading and FcaEndReading, and ConsiderForCII is always set to
                        // true here, whatever the service returned.
                        AttributeDetails = new List<PosEventFuelCorrectionAttributeDetail>();
                        // Items are added to the list that the setter just placed on Entity,
                        // through the getter. That setter assignment marked the row dirty and
                        // raised one notice, and the later Adds raise none. Fetched attributes
                        // flagged IsDeleted are copied as well.
                        _posFuelCorrection.AttributeDetails.ForEach(attr =>
                        {
                            AttributeDetails.Add(new PosEventFuelCorrectionAttributeDetail
                            {
                                FcdId = attr.FcdId,
                                FcaId = attr.FcaId,
                                PlkIdFuelCorrectionTypeAttribute = attr.PlkIdFuelCorrectionTypeAttribute,
                                TextValue = attr.TextValue,
                                NumericValue = attr.NumericValue,
                                BooleanValue = attr.BooleanValue,
                                DateValue = attr.DateValue,
                                IsDeleted = attr.IsDeleted,
                                PlkIdFuelType = attr.PlkIdFuelType,
                                TankCapacity = attr.TankCapacity,
                                FuelType = attr.FuelType,
                                PlkUnitId = attr.PlkUnitId,
                                UniqueIdenifier = attr.UniqueIdenifier,
                                UnitName = attr.UnitName,
                                EquipmentName = attr.EquipmentName,
                                Remarks = attr.Remarks,

                                StartDate = attr.StartDate,
                                EndDate = attr.EndDate,
                                StartReading = attr.FcaStartReading,
                                EndReading = attr.FcaEndReading,
                                TankId = attr.TankId,

                                GradeId = attr.GradeId,
                                TankName = attr.TankName,
                                GradeName = attr.GradeName,

                                ArrivalContainerCount = attr.ArrivalContainerCount,
                                DepartureContainerCount = attr.DepartureContainerCount,
                                ContainerCountChecked = attr.ContainerCountChecked,

                                CdaId = attr.CdaId,
                                PlkCategoryId = attr.PlkCategoryId,
                                PlkIdContainerConsumptionType = attr.PlkIdContainerConsumptionType,
                                PlkTypeId = attr.PlkTypeId,
                                ContainerConsumptionTypeName = attr.ContainerConsumptionTypeName,
                                ConsiderForCII = true,
                            });
                        });
                    }
                }
            }
        }

        private void OnInitialised()
        {
            // Rules must be registered before any validation pass, which is why each working
            // constructor calls this.
            CreateValidations();
        }

        /// <summary>
        /// Registers the field rules. A rule's message is shown as its error, and returning null
        /// means the field is valid.
        /// </summary>
        private void CreateValidations()
        {
            // Blank is tested first, so the duplicate check runs only for a non-blank activity. If
            // CheckForDuplicateFuelCorrectionType is unset, any non-blank activity gets the
            // repeated message.
            AddPropertyValidation(() => PlkIdFuelCorrectionType, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdFuelCorrectionType))
                {
                    return "Activity cannot be blank.";
                }
                else if (ValidateForDuplicateFuelCorrectionType())
                {
                    return "Activity cannot be repeated.";
                }
                return null;
            });

            // The unit is required even though it is held only in _plkIdUnit and not on the
            // entity.
            AddPropertyValidation(() => PlkIdUnit, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdUnit))
                {
                    return "Unit cannot be blank.";
                }
                return null;
            });

            // From date must be set, must not be after the to date, and must lie within
            // PrevReportDate to CurrentNoonDate, both ends inclusive. A bound that is null is not
            // checked. For example, with PrevReportDate at 08:00 and CurrentNoonDate at 12:00, a
            // from date of 07:59 fails and 12:00 passes.
            AddPropertyValidation(() => StartDate, () =>
            {
                if (!StartDate.HasValue)
                {
                    return "From date cannot be blank.";
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
                {
                    return "From date cannot be greater than to date.";
                }
                else if (StartDate.HasValue && PrevReportDate.HasValue && StartDate.Value < PrevReportDate.Value)
                {
                    // The bound is shown in the application's long date-time format so the message
                    // names the exact limit.
                    return $"From date cannot be less than {PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                else if (StartDate.HasValue && CurrentNoonDate.HasValue && StartDate.Value > CurrentNoonDate.Value)
                {
                    return $"From date cannot be greater than {CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                return null;
            });

            // To date has the same window as from date. The ordering check between the two dates
            // appears in both rules, so each field shows its own message.
            AddPropertyValidation(() => EndDate, () =>
            {
                if (!EndDate.HasValue)
                {
                    return "To date cannot be blank.";
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
                {
                    return "To date cannot be less than from date.";
                }
                else if (EndDate.HasValue && PrevReportDate.HasValue && EndDate.Value < PrevReportDate.Value)
                {
                    return $"To date cannot be less than {PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                else if (EndDate.HasValue && CurrentNoonDate.HasValue && EndDate.Value > CurrentNoonDate.Value)
                {
                    return $"To date cannot be greater than {CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                return null;
            });
        }

        #endregion

        /// <summary>
        /// Adds one column per parameter and fills each from the stored attribute whose
        /// PlkIdFuelCorrectionTypeAttribute matches the column Identifier. An existing Columns
        /// collection is appended to, not replaced, so calling this twice gives duplicate columns.
        /// A null or empty list leaves everything unchanged.
        /// </summary>
        public void SetColumns(List<VoyageAdjustmentParameterGenricColumn> parameters)
        {
            // A null or empty list leaves Columns, values and handlers exactly as they were.
            if (parameters != null && parameters.Any())
            {
                // The collection is created lazily with the navigation context on first use and is
                // reused after that.
                if (Columns == null)
                {
                    Columns = new SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn>(NavigationContext);
                }

                // Each copy has OnParameterValueChanged wired to RaiseExternalChange, so an edit
                // in any of these columns notifies the owner. The summary copies are not wired
                // this way.
                Columns.AddRange(parameters.Select(x => new VoyageAdjustmentParameterGenricColumn(NavigationContext)
                {
                    Identifier = x.Identifier,
                    Header = x.Header,
                    HeaderToolTip = x.HeaderToolTip,
                    HeaderStyle = x.HeaderStyle,
                    HeaderCellStyle = x.HeaderCellStyle,
                    DataTypeId = x.DataTypeId,
                    IsMandatory = x.IsMandatory,
                    MandatoryIds = x.MandatoryIds,
                    ContentTemplate = x.ContentTemplate,
                    ContentEditTemplate = x.ContentEditTemplate,
                    CellStyle = x.CellStyle,
                    OnParameterValueChanged = new Action(RaiseExternalChange),
                    DataMemberBinding = x.DataMemberBinding,
                    MinWidth = x.MinWidth,
                    MaxWidth = x.MaxWidth
                }));
                
                // Values come from _attributeDetails, not from AttributeDetails. A column with no
                // matching attribute keeps its default value, and only the first match is used.
                if (Columns != null && Columns.Any() && _attributeDetails != null && _attributeDetails.Any())
                {
                    // Iterates a snapshot of Columns, so it covers the earlier columns as well as
                    // the ones just appended. Any earlier column with a match is filled again.
                    Columns.ToList().ForEach(x =>
                    {
                        // The match is an ordinal, case-sensitive string comparison of the
                        // attribute key with the column Identifier.
                        var existingValue = _attributeDetails.FirstOrDefault(a => string.Equals(a.PlkIdFuelCorrectionTypeAttribute, x.Identifier));
                        if (existingValue != null)
                        {
                            // The column's type flag picks which stored field is read. A column
                            // with none of the four flags set is left empty.
                            if (x.IsText)
                            {
                                x.SetParameterValue(existingValue.TextValue);
                            }
                            else if (x.IsDate)
                            {
                                x.SetParameterValue(existingValue.DateValue);
                            }
                            else if (x.IsNumeric)
                            {
                                x.SetParameterValue(existingValue.NumericValue);
                            }
                            else if (x.IsBoolean)
                            {
                                x.SetParameterValue(existingValue.BooleanValue);
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Columns can fire before the owner assigns ExternalChange. The null check makes such
        /// changes a no-op instead of an error.
        /// </summary>
        private void RaiseExternalChange()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }

        /// <summary>
        /// Builds Entity.AttributeDetails from the columns before a save. It is cleared first, so
        /// when nothing is dirty the entity carries no attributes at all.
        /// </summary>
        public void SetAttibuteForSave()
        {
            if (Entity != null)
            {
                // Assigning the entity field directly bypasses the AttributeDetails setter, so
                // clearing it neither marks the row dirty nor raises a notice. Without an Entity
                // the method does nothing.
                Entity.AttributeDetails = null;
            }
            // When the entry itself is deleted, IsDeleted makes every column qualify, so all
            // attributes are sent marked as deleted.
            if (Columns != null && Columns.Any(x => x.IsDirty || IsDeleted) && Entity != null)
            {
                var attributeListForSave = new List<PosEventFuelCorrectionAttributeDetail>();
                // For example, with three columns, one dirty, and the entry not deleted, one
                // attribute goes out. If the entry is deleted, all three go out, each marked
                // deleted.
                Columns.Where(x => x.IsDirty || IsDeleted).ToList().ForEach(x =>
                {
                    // An existing attribute is reused so its ids go back with the save, and a new
                    // one is created only when none matches. Reused objects in _attributeDetails
                    // are changed in place.
                    var attribute = _attributeDetails != null ? _attributeDetails.FirstOrDefault(a => string.Equals(a.PlkIdFuelCorrectionTypeAttribute, x.Identifier)) : null;
                    if (attribute == null)
                    {
                        attribute = new PosEventFuelCorrectionAttributeDetail();
                    }
                    // Copies the entry's flag, so saving a non-deleted entry clears the deleted
                    // mark on a reused attribute.
                    attribute.IsDeleted = IsDeleted;
                    // Setting the key again matters only for a new attribute, because a reused one
                    // already matched on it.
                    attribute.PlkIdFuelCorrectionTypeAttribute = x.Identifier;
                    // Only the field that matches the column type keeps a value, and the other
                    // three are set to null. A non-null value that does not convert makes the
                    // Convert call throw.
                    attribute.TextValue = (x.IsText && x.ParameterValue != null) ? Convert.ToString(x.ParameterValue) : null;
                    // Convert.ToDecimal follows the current culture for a string value, so a text
                    // form such as "1,5" can convert differently on different machines.
                    attribute.NumericValue = (x.IsNumeric && x.ParameterValue != null) ? Convert.ToDecimal(x.ParameterValue) : null;
                    attribute.DateValue = (x.IsDate && x.ParameterValue != null) ? Convert.ToDateTime(x.ParameterValue) : null;
                    attribute.BooleanValue = (x.IsBoolean && x.ParameterValue != null) ? Convert.ToBoolean(x.ParameterValue) : null;

                    attributeListForSave.Add(attribute);
                });
                // At least one column passed the filter to reach this point, so the list holds at
                // least one attribute when it is assigned.
                Entity.AttributeDetails = attributeListForSave.Any() ? attributeListForSave : null;
            }
        }

        /// <summary>
        /// Returns true, meaning the type is a duplicate, when no checker is assigned or when the
        /// checker reports one.
        /// </summary>
        public bool ValidateForDuplicateFuelCorrectionType()
        {
            return CheckForDuplicateFuelCorrectionType == null || CheckForDuplicateFuelCorrectionType(this);
        }

        /// <summary>
        /// Replaces Columns with copies of the given columns for the summary view. Unlike
        /// SetColumns, these copies do not raise ExternalChange.
        /// </summary>
        public void SetColumnListForSummary(SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn> genericColumns)
        {
            if (genericColumns != null && genericColumns.Any())
            {
                // The existing Columns is replaced, not appended to. The copies keep the look and
                // type settings but no change handler.
                Columns = new SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn>(NavigationContext, genericColumns.Select(x => new VoyageAdjustmentParameterGenricColumn(NavigationContext)
                {
                    Identifier = x.Identifier,
                    Header = x.Header,
                    HeaderToolTip = x.HeaderToolTip,
                    HeaderStyle = x.HeaderStyle,
                    HeaderCellStyle = x.HeaderCellStyle,
                    DataTypeId = x.DataTypeId,
                    IsMandatory = x.IsMandatory,
                    MandatoryIds = x.MandatoryIds,
                    ContentTemplate = x.ContentTemplate,
                    ContentEditTemplate = x.ContentEditTemplate,
                    CellStyle = x.CellStyle,
                    DataMemberBinding = x.DataMemberBinding,
                    MinWidth = x.MinWidth,
                    MaxWidth = x.MaxWidth
                }));
                
                // Each column whose Identifier equals a consumption's PlkIdFuelType shows that
                // value rounded to 2 places, and a null value counts as 0. If several consumptions
                // match the same column, the last one wins. This block uses Entity without a null
                // check.
                if (Columns != null && Columns.Any() && Entity.FuelConsumptions != null && Entity.FuelConsumptions.Any())
                {
                    // Every column is compared with every consumption. For example, a consumption
                    // of 3.14159 shows as 3.14, and a null value shows as 0.
                    foreach (var column in Columns)
                    {
                        foreach (var item in Entity.FuelConsumptions)
                        {
                            // The == operator on strings compares their contents, with case
                            // significant.
                            if (item.PlkIdFuelType == column.Identifier)
                            {
                                column.SetParameterValue(Math.Round(item.NumericValue.GetValueOrDefault(), 2));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the dirty flags of the document items before disposing them. Dropping the two
        /// delegates lets the owner that set them be collected.
        /// </summary>
        public override void Cleanup()
        {
            // Each member is cleaned up only when present, and its field is then set to null so a
            // second Cleanup call skips it.
            if (_columns != null)
            {
                _columns.Cleanup();
                _columns = null;
            }
            if (_attributeDetails != null)
            {
                _attributeDetails.Clear();
                _attributeDetails = null;
            }
            if (_distanceTravelledItems != null)
            {
                // Items are listed first so clearing each dirty flag does not change the
                // collection while it is being enumerated. The flags are cleared before Cleanup
                // runs on the collection.
                _distanceTravelledItems.ToList().ForEach(item => item.ClearIsDirty());
                _distanceTravelledItems.Cleanup();
                _distanceTravelledItems = null;
            }
            if (_consumptionItems != null)
            {
                _consumptionItems.ToList().ForEach(item => item.ClearIsDirty());
                _consumptionItems.Cleanup();
                _consumptionItems = null;
            }
            if (_otherEvidenceItems != null)
            {
                _otherEvidenceItems.ToList().ForEach(item => item.ClearIsDirty());
                _otherEvidenceItems.Cleanup();
                _otherEvidenceItems = null;
            }
            if (_equipmentList != null)
            {
                // Only the list is emptied. The item view-models in it get no Cleanup call here.
                _equipmentList.Clear();
                _equipmentList = null;
            }
            // Dropping both owner delegates means later column events or validations no longer
            // reach the owner.
            ExternalChange = null;
            CheckForDuplicateFuelCorrectionType = null;
            // The base cleanup runs last, after this row has released its own collections.
            base.Cleanup();
        }

        /// <summary>
        /// Held only on this view-model. Setting it never marks the entry dirty, and it acts as the
        /// lower bound in both date rules.
        /// </summary>
        public DateTime? PrevReportDate
        {
            get { return _prevReportDate; }
            set
            {
                _prevReportDate = value;
                RaisePropertyChanged(() => PrevReportDate);
            }
        }

        /// <summary>
        /// Upper bound for both date rules, shown in their messages in the long date-time format.
        /// Like PrevReportDate, it never marks the entry dirty.
        /// </summary>
        public DateTime? CurrentNoonDate
        {
            get { return _currentNoonDate; }
            set
            {
                _currentNoonDate = value;
                RaisePropertyChanged(() => CurrentNoonDate);
            }
        }

        /// <summary>
        /// Equality here compares list references. Only assigning a different list marks the row
        /// dirty, and adding to or editing items in the current list does not.
        /// </summary>
        public List<PosEventFuelCorrectionAttributeDetail> AttributeDetails
        {
            get { return Entity != null ? Entity.AttributeDetails : default(List<PosEventFuelCorrectionAttributeDetail>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDetails, value))
                    {
                        Entity.AttributeDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AttributeDetails);
                }
            }
        }
        /// <summary>
        /// The setter does no equality check, so it raises a change notice even when the same
        /// collection is assigned again.
        /// </summary>
        public SpecialisedObservableCollection<VoyageAdjustmentParameterGenricColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Also decides whether GetCIIConsumptionDetails accepts a reply: attributes are copied
        /// only when the returned FcdId equals this value.
        /// </summary>
        public string FcdId
        {
            get { return Entity != null ? Entity.FcdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FcdId, value))
                    {
                        Entity.FcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FcdId);
                }
            }
        }

        public string PosId
        {
            get { return Entity != null ? Entity.PosId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string SpaId
        {
            get { return Entity != null ? Entity.SpaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaId);
                }
            }
        }

        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlaId);
                }
            }
        }

        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }

        /// <summary>
        /// Sent with FcdId in the request made by GetCIIConsumptionDetails.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// The activity key checked by the blank and duplicate rules. The row itself is what is
        /// passed to the owner's duplicate checker.
        /// </summary>
        public string PlkIdFuelCorrectionType
        {
            get { return Entity != null ? Entity.PlkIdFuelCorrectionType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdFuelCorrectionType, value))
                    {
                        Entity.PlkIdFuelCorrectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdFuelCorrectionType);
                }
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, setting the unit never marks the row dirty and is
        /// not written to Entity.
        /// </summary>
        public string PlkIdUnit
        {
            get { return _plkIdUnit; }
            set
            {
                _plkIdUnit = value;
                RaisePropertyChanged(() => PlkIdUnit);
            }
        }

        /// <summary>
        /// When true, SetAttibuteForSave sends every column's attribute marked as deleted, whether
        /// or not the column is dirty.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
    }
}
