/*
 * Wraps one fuel correction detail entity for editing. The pass-through properties read and write
 * the wrapped Entity, mark the wrapper dirty only on a real change, and raise change notification.
 * The view-only properties hold screen state: wizard step views, document collections, headers,
 * and the VoyageListParameter that supplies date and distance limits. A screen picks a rule set by
 * calling CreateVoyageAdjustmentValidation, CreateContainerValidation or CreateStatmentValidation;
 * each clears the existing rules, so only the last call's rules remain. Start or end date changes
 * re-run the attribute detail's CalculationAction, ExecuteSave hands the entity to the marine API,
 * and Cleanup releases child view models before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class PosFuelCorrectionDetailViewModel : BaseEntityWrapper<PosFuelCorrectionDetail>
    {
        #region Generated Properties
        /// <summary>
        /// Each generated property follows one pattern. With no Entity attached, reading gives the
        /// type's default and a write is dropped with no notification. With an Entity, the Changing
        /// hook runs first and may replace the value through ref, so the comparison and the stored
        /// value both use the adjusted value.
        /// </summary>
        public string FcdId
        {
            // Null here means either no Entity or an entity whose FcdId is null; callers cannot
            // tell the two apart from this getter.
            get { return Entity == null ? null : Entity.FcdId; }
            set
            {
                if (Entity != null)
                {
                    OnFcdIdChanging(ref value);
                    // object.Equals boxes both sides, so two nulls count as equal and strings
                    // compare by content. Only a real change writes the entity, marks the wrapper
                    // dirty and runs the Changed hook.
                    if (!object.Equals(Entity.FcdId, value))
                    {
                        Entity.FcdId = value;
                        // Dirty marking happens before the Changed hook, so a hook that reads the
                        // dirty state already sees this change.
                        AddConditionalIsDirty();
                        OnFcdIdChanged();
                    }

                    // Notification is raised on every write while an Entity exists, even when the
                    // value did not change, so bound controls refresh after a rejected or
                    // identical value.
                    RaisePropertyChanged(() => FcdId);
                }
            }
        }

        /// <summary>
        /// Same pattern as FcdId; assigning an equal string neither marks dirty nor runs
        /// OnVesIdChanged, but still raises notification.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string SpaId
        {
            get { return Entity == null ? null : Entity.SpaId; }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }

                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        public string PsfId
        {
            get { return Entity == null ? null : Entity.PsfId; }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }

                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        /// <summary>
        /// The PlkId* properties store string keys as given; nothing in this class checks them
        /// against a lookup list.
        /// </summary>
        public string PlkIdFuelCorrectionType
        {
            get { return Entity == null ? null : Entity.PlkIdFuelCorrectionType; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdFuelCorrectionTypeChanging(ref value);
                    if (!object.Equals(Entity.PlkIdFuelCorrectionType, value))
                    {
                        Entity.PlkIdFuelCorrectionType = value;
                        AddConditionalIsDirty();
                        OnPlkIdFuelCorrectionTypeChanged();
                    }

                    RaisePropertyChanged(() => PlkIdFuelCorrectionType);
                }
            }
        }

        /// <summary>
        /// OnStartDateChanged is an ordinary method in this class rather than an optional hook, so
        /// a real change here always tries the attribute detail recalculation. DateTime equality
        /// compares ticks only, so a value that differs only in its Kind counts as unchanged and
        /// triggers nothing.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new date, so CalculationAction
                        // sees the updated range. Setting the same date again skips it.
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Mirrors StartDate: a real change stores the date, marks dirty and then calls
        /// OnEndDateChanged, which re-runs the attribute calculation.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        OnEndDateChanged();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string PlkIdUnit
        {
            get { return Entity == null ? null : Entity.PlkIdUnit; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdUnitChanging(ref value);
                    if (!object.Equals(Entity.PlkIdUnit, value))
                    {
                        Entity.PlkIdUnit = value;
                        AddConditionalIsDirty();
                        OnPlkIdUnitChanged();
                    }

                    RaisePropertyChanged(() => PlkIdUnit);
                }
            }
        }

        /// <summary>
        /// Remark is the only property CreateStatmentValidation checks, and that rule rejects
        /// whitespace-only text.
        /// </summary>
        public string Remark
        {
            get { return Entity == null ? null : Entity.Remark; }
            set
            {
                if (Entity != null)
                {
                    OnRemarkChanging(ref value);
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        OnRemarkChanged();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// Reads false when no Entity is attached. Setting the flag to its current value leaves the
        /// dirty state alone.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string PosId
        {
            get { return Entity == null ? null : Entity.PosId; }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// decimal equality ignores scale, so changing 12.5 to 12.50 is not a change: no dirty mark
        /// and no Changed hook, though notification still fires. The distance rule in
        /// CreateVoyageAdjustmentValidation reads this value.
        /// </summary>
        public decimal? FcdDistance
        {
            get { return Entity == null ? null : Entity.FcdDistance; }
            set
            {
                if (Entity != null)
                {
                    OnFcdDistanceChanging(ref value);
                    if (!object.Equals(Entity.FcdDistance, value))
                    {
                        Entity.FcdDistance = value;
                        AddConditionalIsDirty();
                        OnFcdDistanceChanged();
                    }

                    RaisePropertyChanged(() => FcdDistance);
                }
            }
        }

        /// <summary>
        /// The Total* fuel quantities share the nullable decimal pattern. Null is a distinct value,
        /// so clearing a filled total, or filling an empty one, counts as a change and marks dirty.
        /// </summary>
        public decimal? TotalFo
        {
            get { return Entity == null ? null : Entity.TotalFo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalFoChanging(ref value);
                    if (!object.Equals(Entity.TotalFo, value))
                    {
                        Entity.TotalFo = value;
                        AddConditionalIsDirty();
                        OnTotalFoChanged();
                    }

                    RaisePropertyChanged(() => TotalFo);
                }
            }
        }

        public decimal? TotalLsfo
        {
            get { return Entity == null ? null : Entity.TotalLsfo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLsfoChanging(ref value);
                    if (!object.Equals(Entity.TotalLsfo, value))
                    {
                        Entity.TotalLsfo = value;
                        AddConditionalIsDirty();
                        OnTotalLsfoChanged();
                    }

                    RaisePropertyChanged(() => TotalLsfo);
                }
            }
        }

        public decimal? TotalDo
        {
            get { return Entity == null ? null : Entity.TotalDo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalDoChanging(ref value);
                    if (!object.Equals(Entity.TotalDo, value))
                    {
                        Entity.TotalDo = value;
                        AddConditionalIsDirty();
                        OnTotalDoChanged();
                    }

                    RaisePropertyChanged(() => TotalDo);
                }
            }
        }

        public decimal? TotalGo
        {
            get { return Entity == null ? null : Entity.TotalGo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalGoChanging(ref value);
                    if (!object.Equals(Entity.TotalGo, value))
                    {
                        Entity.TotalGo = value;
                        AddConditionalIsDirty();
                        OnTotalGoChanged();
                    }

                    RaisePropertyChanged(() => TotalGo);
                }
            }
        }

        public decimal? TotalLng
        {
            get { return Entity == null ? null : Entity.TotalLng; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLngChanging(ref value);
                    if (!object.Equals(Entity.TotalLng, value))
                    {
                        Entity.TotalLng = value;
                        AddConditionalIsDirty();
                        OnTotalLngChanged();
                    }

                    RaisePropertyChanged(() => TotalLng);
                }
            }
        }

        public decimal? TotalLngCargo
        {
            get { return Entity == null ? null : Entity.TotalLngCargo; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLngCargoChanging(ref value);
                    if (!object.Equals(Entity.TotalLngCargo, value))
                    {
                        Entity.TotalLngCargo = value;
                        AddConditionalIsDirty();
                        OnTotalLngCargoChanged();
                    }

                    RaisePropertyChanged(() => TotalLngCargo);
                }
            }
        }

        public decimal? TotalLpgPropane
        {
            get { return Entity == null ? null : Entity.TotalLpgPropane; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLpgPropaneChanging(ref value);
                    if (!object.Equals(Entity.TotalLpgPropane, value))
                    {
                        Entity.TotalLpgPropane = value;
                        AddConditionalIsDirty();
                        OnTotalLpgPropaneChanged();
                    }

                    RaisePropertyChanged(() => TotalLpgPropane);
                }
            }
        }

        public decimal? TotalLpgButane
        {
            get { return Entity == null ? null : Entity.TotalLpgButane; }
            set
            {
                if (Entity != null)
                {
                    OnTotalLpgButaneChanging(ref value);
                    if (!object.Equals(Entity.TotalLpgButane, value))
                    {
                        Entity.TotalLpgButane = value;
                        AddConditionalIsDirty();
                        OnTotalLpgButaneChanged();
                    }

                    RaisePropertyChanged(() => TotalLpgButane);
                }
            }
        }

        public string ActivityName
        {
            get { return Entity == null ? null : Entity.ActivityName; }
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }

                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }

        public string UnitName
        {
            get { return Entity == null ? null : Entity.UnitName; }
            set
            {
                if (Entity != null)
                {
                    OnUnitNameChanging(ref value);
                    if (!object.Equals(Entity.UnitName, value))
                    {
                        Entity.UnitName = value;
                        AddConditionalIsDirty();
                        OnUnitNameChanged();
                    }

                    RaisePropertyChanged(() => UnitName);
                }
            }
        }

        /// <summary>
        /// Reads 0 with no Entity, because int has no null; a wrapper without an entity therefore
        /// looks like one with no attachments.
        /// </summary>
        public int AttachmentCount
        {
            get { return Entity == null ? 0 : Entity.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    OnAttachmentCountChanging(ref value);
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                        OnAttachmentCountChanged();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// Reads Guid.Empty when no Entity is attached, so that value alone does not show whether
        /// an entity exists.
        /// </summary>
        public Guid UniqueIdenifier
        {
            get { return Entity == null ? default(Guid) : Entity.UniqueIdenifier; }
            set
            {
                if (Entity != null)
                {
                    OnUniqueIdenifierChanging(ref value);
                    if (!object.Equals(Entity.UniqueIdenifier, value))
                    {
                        Entity.UniqueIdenifier = value;
                        AddConditionalIsDirty();
                        OnUniqueIdenifierChanged();
                    }

                    RaisePropertyChanged(() => UniqueIdenifier);
                }
            }
        }

        public string PlkIdFuelCorrectionParent
        {
            get { return Entity == null ? null : Entity.PlkIdFuelCorrectionParent; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdFuelCorrectionParentChanging(ref value);
                    if (!object.Equals(Entity.PlkIdFuelCorrectionParent, value))
                    {
                        Entity.PlkIdFuelCorrectionParent = value;
                        AddConditionalIsDirty();
                        OnPlkIdFuelCorrectionParentChanged();
                    }

                    RaisePropertyChanged(() => PlkIdFuelCorrectionParent);
                }
            }
        }

        /// <summary>
        /// For a List, object.Equals compares references. Assigning a new list with the same items
        /// still marks dirty. Adding to or removing from the current list bypasses this setter and
        /// raises nothing.
        /// </summary>
        public List<PosFuelCorrectionAttributeDetail> AttributeDetails
        {
            get { return Entity == null ? null : Entity.AttributeDetails; }
            set
            {
                if (Entity != null)
                {
                    OnAttributeDetailsChanging(ref value);
                    if (!object.Equals(Entity.AttributeDetails, value))
                    {
                        Entity.AttributeDetails = value;
                        AddConditionalIsDirty();
                        OnAttributeDetailsChanged();
                    }

                    RaisePropertyChanged(() => AttributeDetails);
                }
            }
        }

        /// <summary>
        /// The four indicator strings are checked by LatLongValidation only for null; their content
        /// is not checked anywhere in this class.
        /// </summary>
        public string StartLatIndicator
        {
            get { return Entity == null ? null : Entity.StartLatIndicator; }
            set
            {
                if (Entity != null)
                {
                    OnStartLatIndicatorChanging(ref value);
                    if (!object.Equals(Entity.StartLatIndicator, value))
                    {
                        Entity.StartLatIndicator = value;
                        AddConditionalIsDirty();
                        OnStartLatIndicatorChanged();
                    }

                    RaisePropertyChanged(() => StartLatIndicator);
                }
            }
        }

        public string EndLatIndicator
        {
            get { return Entity == null ? null : Entity.EndLatIndicator; }
            set
            {
                if (Entity != null)
                {
                    OnEndLatIndicatorChanging(ref value);
                    if (!object.Equals(Entity.EndLatIndicator, value))
                    {
                        Entity.EndLatIndicator = value;
                        AddConditionalIsDirty();
                        OnEndLatIndicatorChanged();
                    }

                    RaisePropertyChanged(() => EndLatIndicator);
                }
            }
        }

        public string StartLongIndicator
        {
            get { return Entity == null ? null : Entity.StartLongIndicator; }
            set
            {
                if (Entity != null)
                {
                    OnStartLongIndicatorChanging(ref value);
                    if (!object.Equals(Entity.StartLongIndicator, value))
                    {
                        Entity.StartLongIndicator = value;
                        AddConditionalIsDirty();
                        OnStartLongIndicatorChanged();
                    }

                    RaisePropertyChanged(() => StartLongIndicator);
                }
            }
        }

        public string EndLongIndicator
        {
            get { return Entity == null ? null : Entity.EndLongIndicator; }
            set
            {
                if (Entity != null)
                {
                    OnEndLongIndicatorChanging(ref value);
                    if (!object.Equals(Entity.EndLongIndicator, value))
                    {
                        Entity.EndLongIndicator = value;
                        AddConditionalIsDirty();
                        OnEndLongIndicatorChanged();
                    }

                    RaisePropertyChanged(() => EndLongIndicator);
                }
            }
        }

        /// <summary>
        /// Degree part of the start latitude; LatLongValidation accepts 0 to 90 inclusive, and
        /// StartLat2 holds the minutes, accepted from 0 to 59.99.
        /// </summary>
        public decimal? StartLat1
        {
            get { return Entity == null ? null : Entity.StartLat1; }
            set
            {
                if (Entity != null)
                {
                    OnStartLat1Changing(ref value);
                    if (!object.Equals(Entity.StartLat1, value))
                    {
                        Entity.StartLat1 = value;
                        AddConditionalIsDirty();
                        OnStartLat1Changed();
                    }

                    RaisePropertyChanged(() => StartLat1);
                }
            }
        }

        /// <summary>
        /// End latitude degrees, validated with the same 0 to 90 range as StartLat1; EndLat2 holds
        /// the minutes.
        /// </summary>
        public decimal? EndtLat1
        {
            get { return Entity == null ? null : Entity.EndtLat1; }
            set
            {
                if (Entity != null)
                {
                    OnEndtLat1Changing(ref value);
                    if (!object.Equals(Entity.EndtLat1, value))
                    {
                        Entity.EndtLat1 = value;
                        AddConditionalIsDirty();
                        OnEndtLat1Changed();
                    }

                    RaisePropertyChanged(() => EndtLat1);
                }
            }
        }

        public decimal? StartLat2
        {
            get { return Entity == null ? null : Entity.StartLat2; }
            set
            {
                if (Entity != null)
                {
                    OnStartLat2Changing(ref value);
                    if (!object.Equals(Entity.StartLat2, value))
                    {
                        Entity.StartLat2 = value;
                        AddConditionalIsDirty();
                        OnStartLat2Changed();
                    }

                    RaisePropertyChanged(() => StartLat2);
                }
            }
        }

        public decimal? EndLat2
        {
            get { return Entity == null ? null : Entity.EndLat2; }
            set
            {
                if (Entity != null)
                {
                    OnEndLat2Changing(ref value);
                    if (!object.Equals(Entity.EndLat2, value))
                    {
                        Entity.EndLat2 = value;
                        AddConditionalIsDirty();
                        OnEndLat2Changed();
                    }

                    RaisePropertyChanged(() => EndLat2);
                }
            }
        }

        /// <summary>
        /// Degree part of the start longitude; LatLongValidation accepts 0 to 180 inclusive, and
        /// StartLong2 holds the minutes.
        /// </summary>
        public decimal? StartLong1
        {
            get { return Entity == null ? null : Entity.StartLong1; }
            set
            {
                if (Entity != null)
                {
                    OnStartLong1Changing(ref value);
                    if (!object.Equals(Entity.StartLong1, value))
                    {
                        Entity.StartLong1 = value;
                        AddConditionalIsDirty();
                        OnStartLong1Changed();
                    }

                    RaisePropertyChanged(() => StartLong1);
                }
            }
        }

        /// <summary>
        /// This setter calls no Changing or Changed hook, so no partial method can adjust or react
        /// to this value. It still compares, writes, marks dirty and notifies like the other
        /// properties.
        /// </summary>
        public decimal? EndtLong1
        {
            get { return Entity == null ? null : Entity.EndtLong1; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndtLong1, value))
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
            get { return Entity == null ? null : Entity.StartLong2; }
            set
            {
                if (Entity != null)
                {
                    OnStartLong2Changing(ref value);
                    if (!object.Equals(Entity.StartLong2, value))
                    {
                        Entity.StartLong2 = value;
                        AddConditionalIsDirty();
                        OnStartLong2Changed();
                    }

                    RaisePropertyChanged(() => StartLong2);
                }
            }
        }

        public decimal? EndLong2
        {
            get { return Entity == null ? null : Entity.EndLong2; }
            set
            {
                if (Entity != null)
                {
                    OnEndLong2Changing(ref value);
                    if (!object.Equals(Entity.EndLong2, value))
                    {
                        Entity.EndLong2 = value;
                        AddConditionalIsDirty();
                        OnEndLong2Changed();
                    }

                    RaisePropertyChanged(() => EndLong2);
                }
            }
        }
        #endregion
        #region Additional


        /// <summary>
        /// The start and end latitude and longitude strings are kept only on this wrapper. These
        /// setters do not write them to Entity, so saving sends only the numeric parts and
        /// indicators.
        /// </summary>
        private string _startLatitude;
        public string StartLatitude
        {
            get { return _startLatitude; }
            set
            {
                Set(() => StartLatitude, ref _startLatitude, value);
            }
        }

        private string _startLongitude;
        public string StartLongitude
        {
            get { return _startLongitude; }
            set
            {
                Set(() => StartLongitude, ref _startLongitude, value);
            }
        }

        private string _endLatitude;
        public string EndLatitude
        {
            get { return _endLatitude; }
            set
            {
                Set(() => EndLatitude, ref _endLatitude, value);
            }
        }

        private string _endLongitude;
        public string EndLongitude
        {
            get { return _endLongitude; }
            set
            {
                Set(() => EndLongitude, ref _endLongitude, value);
            }
        }

        /// <summary>
        /// Display text kept on the wrapper only; neither MeasuringDeviceName nor PortName reaches
        /// the entity through this class.
        /// </summary>
        private string _measuringDeviceName;
        public string MeasuringDeviceName
        {
            get { return _measuringDeviceName; }
            set
            {
                Set(() => MeasuringDeviceName, ref _measuringDeviceName, value);
            }
        }

        private string _portName;
        public string PortName
        {
            get { return _portName; }
            set
            {
                Set(() => PortName, ref _portName, value);
            }
        }

        /// <summary>
        /// A plain field assignment with no notification, so a binding to AttributeDetail does not
        /// refresh when it is replaced. OnStartDateChanged, OnEndDateChanged and
        /// CreateContainerValidation use it, and each skips its work when it is null.
        /// </summary>
        private PosFuelCorrectionAttributeDetailViewModel _attributeDetail;
        public PosFuelCorrectionAttributeDetailViewModel AttributeDetail
        {
            get { return _attributeDetail; }
            set { _attributeDetail = value; }
        }

        /// <summary>
        /// The three document collections below are set through Set with notification. Cleanup does
        /// not release them.
        /// </summary>
        private DocumentDetailCollectionViewModel _distanceTravelledItems;
        public DocumentDetailCollectionViewModel DistanceTravelledItems
        {
            get { return _distanceTravelledItems; }
            set { Set(() => DistanceTravelledItems, ref _distanceTravelledItems, value); }
        }

        private DocumentDetailCollectionViewModel _consumptionItems;
        public DocumentDetailCollectionViewModel ConsumptionItems
        {
            get { return _consumptionItems; }
            set { Set(() => ConsumptionItems, ref _consumptionItems, value); }
        }

        private DocumentDetailCollectionViewModel _otherEvidenceItems;
        public DocumentDetailCollectionViewModel OtherEvidenceItems
        {
            get { return _otherEvidenceItems; }
            set { Set(() => OtherEvidenceItems, ref _otherEvidenceItems, value); }
        }

        /// <summary>
        /// Typed as object, so any value can be stored here and bindings cannot rely on a
        /// particular shape.
        /// </summary>
        private object _fuelConsumptions;
        public object FuelConsumptions
        {
            get { return _fuelConsumptions; }
            set { Set(() => FuelConsumptions, ref _fuelConsumptions, value); }
        }

        /// <summary>
        /// The three wizard step views are held as BaseViewModel. Cleanup calls Cleanup on each and
        /// then drops the reference.
        /// </summary>
        private BaseViewModel _detailWizardStepView;
        public BaseViewModel DetailWizardStepView
        {
            get { return _detailWizardStepView; }
            set { Set(() => DetailWizardStepView, ref _detailWizardStepView, value); }
        }

        private BaseViewModel _summaryWizardStepView;
        public BaseViewModel SummaryWizardStepView
        {
            get { return _summaryWizardStepView; }
            set { Set(() => SummaryWizardStepView, ref _summaryWizardStepView, value); }
        }

        private BaseViewModel _statementsAndDocumentsWizardStepView;
        public BaseViewModel StatementsAndDocumentsWizardStepView
        {
            get { return _statementsAndDocumentsWizardStepView; }
            set { Set(() => StatementsAndDocumentsWizardStepView, ref _statementsAndDocumentsWizardStepView, value); }
        }

        /// <summary>
        /// Set's boolean result gates RaiseCommandChanges, so command states are refreshed only
        /// when Set reports the assignment, not on every write.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                if (Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Supplies the limits the date and distance rules compare against: last and current report
        /// dates, FAOP date, ice entry and exit dates, the ice and sea-passage flags, and the
        /// expected distance. Several container rules read it without a null test, so it must be
        /// assigned before those rules run.
        /// </summary>
        private VoyageListParameter _parameter;
        public VoyageListParameter Parameter
        {
            get { return _parameter; }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }


        /// <summary>
        /// Cleanup calls Cleanup on this collection and drops it; the items are not released here
        /// one by one.
        /// </summary>
        private SpecialisedObservableCollection<PosFuelCorrectionAttributeDetailViewModel> _attributelist;
        public SpecialisedObservableCollection<PosFuelCorrectionAttributeDetailViewModel> AttributeList
        {
            get { return _attributelist; }
            set
            {
                Set(() => AttributeList, ref _attributelist, value);
            }
        }

        /// <summary>
        /// IsEditMode and IsViewMode are separate flags; nothing in this class keeps them opposite
        /// to each other.
        /// </summary>
        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        private string _activityHeader;
        public string ActivityHeader
        {
            get { return _activityHeader; }
            set
            {
                Set(() => ActivityHeader, ref _activityHeader, value);
            }
        }

        private string _categoryHeader;
        public string CategoryHeader
        {
            get { return _categoryHeader; }
            set
            {
                Set(() => CategoryHeader, ref _categoryHeader, value);
            }
        }

        private bool _isCategoryPresent;
        public bool IsCategoryPresent
        {
            get { return _isCategoryPresent; }
            set
            {
                Set(() => IsCategoryPresent, ref _isCategoryPresent, value);
            }
        }

        /// <summary>
        /// A plain DateTime. Until it is assigned it holds DateTime.MinValue, so the rule that
        /// rejects a start before the EOSP date can never match.
        /// </summary>
        private DateTime _eospDate;
        public DateTime EospDate
        {
            get { return _eospDate; }
            set
            {
                Set(() => EospDate, ref _eospDate, value);
            }
        }

        /// <summary>
        /// Held apart from Parameter.FaopDate. The validators in this class read
        /// Parameter.FaopDate, not this property.
        /// </summary>
        private DateTime? _faopDate;
        public DateTime? FaopDate
        {
            get { return _faopDate; }
            set
            {
                Set(() => FaopDate, ref _faopDate, value);
            }
        }

        /// <summary>
        /// Public fields rather than properties, so they raise no notification.
        /// CreateContainerValidation uses them as labels in its blank-date messages; a null label
        /// interpolates as empty text.
        /// </summary>
        public string StartDateString;
        public string EndDateString;


        /// <summary>
        /// The three DocVisibility flags are set through Set and are not read anywhere else in this
        /// class.
        /// </summary>
        private bool _distanceTravelledDocVisibility;
        public bool DistanceTravelledDocVisibility
        {
            get { return _distanceTravelledDocVisibility; }
            set
            {
                Set(() => DistanceTravelledDocVisibility, ref _distanceTravelledDocVisibility, value);
            }
        }

        private bool _evidenceConsumptionDocVisibility;
        public bool EvidenceConsumptionDocVisibility
        {
            get { return _evidenceConsumptionDocVisibility; }
            set
            {
                Set(() => EvidenceConsumptionDocVisibility, ref _evidenceConsumptionDocVisibility, value);
            }
        }

        private bool _otherDocVisibility;
        public bool OtherDocVisibility
        {
            get { return _otherDocVisibility; }
            set
            {
                Set(() => OtherDocVisibility, ref _otherDocVisibility, value);
            }
        }

        /// <summary>
        /// Set through Set with notification; nothing in this class reads or updates the count.
        /// </summary>
        private int _correctionCount;
        public int CorrectionCount
        {
            get { return _correctionCount; }
            set
            {
                Set(() => CorrectionCount, ref _correctionCount, value);
            }
        }
        /// <summary>
        /// Cleanup only drops this reference; it calls no cleanup on the response object.
        /// </summary>
        private CIICalculationFactorsResponse _cIICalculationFactors;

        public CIICalculationFactorsResponse CIICalculationFactors
        {
            get { return _cIICalculationFactors; }
            set { Set(() => CIICalculationFactors, ref _cIICalculationFactors, value); }
        }

        private bool _isViewMode;

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        /// <summary>
        /// In CreateContainerValidation this flag picks the lower bound for a sea-passage start.
        /// False uses Parameter.LastEventDate; true uses Parameter.FaopDate.
        /// </summary>
        private bool _isSeaPassageEOSP;

        public bool IsSeaPassageEOSP
        {
            get { return _isSeaPassageEOSP; }
            set { Set(() => IsSeaPassageEOSP, ref _isSeaPassageEOSP, value); }
        }
        /// <summary>
        /// Always wraps a fresh PosFuelCorrectionDetail, so every property reads that new entity's
        /// values until data is assigned. isStartMarkingDirty goes to the base constructor
        /// unchanged. OnCreated and then OnInitialised run after the base constructor has finished.
        /// </summary>
        public PosFuelCorrectionDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new PosFuelCorrectionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Called from the StartDate setter only after a real change. It does nothing when
        /// AttributeDetail or its CalculationAction is null, so dates can be set before the
        /// attribute detail exists without error.
        /// </summary>
        public void OnStartDateChanged()
        {
            if (AttributeDetail != null && AttributeDetail.CalculationAction != null)
            {
                AttributeDetail.CalculationAction();
            }
        }
       
        /// <summary>
        /// The EndDate counterpart of OnStartDateChanged, with the same null guards. A change to
        /// either end of the range therefore re-runs the same calculation.
        /// </summary>
        public void OnEndDateChanged()
        {
            if (AttributeDetail != null && AttributeDetail.CalculationAction != null)
            {
                AttributeDetail.CalculationAction();
            }
        }
        /// <summary>
        /// Hands the entity to SaveCIIFuelCorrectionDetails with the caller's cancellation token
        /// and returns the service's UpdateResponse as it comes back.
        /// </summary>
        protected override async System.Threading.Tasks.Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<PosFuelCorrectionDetail>> ExecuteSave(PosFuelCorrectionDetail entity, System.Threading.CancellationToken token)
        {
            return await VMService.DataService.SSMarineAPI.SaveCIIFuelCorrectionDetails(entity, token);
        }

        /// <summary>
        /// With no Entity this does nothing and leaves any existing rules in place. Otherwise it
        /// replaces all rules with the lat/long rules plus start date, end date and distance rules.
        /// Each rule checks its conditions in order and returns the first failing message, or null
        /// when the value passes.
        /// </summary>
        public void CreateVoyageAdjustmentValidation()
        {
            if (Entity != null)
            {
                // Clearing first stops rules from an earlier Create call from mixing with these.
                // LatLongValidation is called after the clear because it adds without clearing.
                ValidationRules.Clear();
                LatLongValidation();
                AddPropertyValidation(() => StartDate, () =>
                    {
                        // A null StartDate returns here, so the comparisons below always have a
                        // value on that side.
                        if (StartDate == null)
                            return $"{"Start Date"} cannot be blank.";

                        // Outside ice and not from a sea passage, the start must not be earlier
                        // than EospDate. From a sea passage, the next check uses
                        // Parameter.LastEventDate as the bound instead. Dates in the messages use
                        // the current culture's default format.
                        if (Parameter != null && !Parameter.IsEventInIceCondition && StartDate < EospDate && !Parameter.IsFromSeaPassage)
                        {
                            return $"Start Date Cannot Be Less Than Eosp Date {EospDate}.";
                        }

                        if (Parameter != null && StartDate < Parameter.LastEventDate && Parameter.IsFromSeaPassage && !Parameter.IsEventInIceCondition)
                        {
                            return $"Start Date Cannot Be Less Than Previous Report Date {Parameter.LastEventDate}.";
                        }
						        
                        // In ice, the lower bound is LastEventDateFromIceConditionEntry. Example:
                        // ice entry at T, exit at T+4h, start at T+2h passes this check, but the
                        // next check rejects it as inside the ice window.
                        if (Parameter != null && Parameter.IsEventInIceCondition && StartDate < Parameter.LastEventDateFromIceConditionEntry)
                        {
                            return $"Start Date Cannot Be Less Than Previous Report Date {Parameter.LastEventDateFromIceConditionEntry}.";
                        }

                        // In the ice case, the window test runs only when an exit date is present.
                        // With no exit date, this check never matches.
                        if (Parameter != null && Parameter.IsEventInIceCondition && StartDate >= Parameter.EventEntryDate && Parameter.EventExitDate != null && StartDate <= Parameter.EventExitDate)
                        {
                            return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                        }

                        // Outside ice, the same window test runs without first testing
                        // EventExitDate for null.
                        if (Parameter != null && !Parameter.IsEventInIceCondition && StartDate >= Parameter.EventEntryDate && StartDate <= Parameter.EventExitDate)
                        {
                            return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                        }
                        return null;
                    });

                // The end date rule checks the Parameter caps first, then the ice windows, and the
                // start/end order last, so a boundary message is shown in preference to the order
                // message.
                AddPropertyValidation(() => EndDate, () =>
                {
                    if (EndDate == null)
                        return $"{"End Date"} cannot be blank.";

                    // Not from a sea passage, the end is capped by Parameter.FaopDate when one is
                    // given. From a sea passage, the next check caps it at
                    // Parameter.CurrentNoonDate.
                    if (Parameter != null && !Parameter.IsEventInIceCondition && !Parameter.IsFromSeaPassage && Parameter.FaopDate != null && EndDate > Parameter.FaopDate)
                    {
                        return $"End Date Cannot Be More Than Faop Date {Parameter.FaopDate}.";
                    }

                    if (Parameter != null && !Parameter.IsEventInIceCondition && EndDate > Parameter.CurrentNoonDate && Parameter.IsFromSeaPassage)
                    {
                        return $"End Date Cannot Be More Than Current Report Date {Parameter.CurrentNoonDate}.";
                    }

                    // In ice, any end later than the ice entry date is rejected here, before the
                    // window and overlap checks below.
                    if (Parameter != null && Parameter.IsEventInIceCondition && EndDate > Parameter.EventEntryDate)
                    {
                        return $"CII correction cannot be added after ice condition entry {Parameter.EventEntryDate}.";
                    }

                    if (Parameter != null && Parameter.IsEventInIceCondition && EndDate >= Parameter.EventEntryDate && Parameter.EventExitDate != null && EndDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    // Rejects a range that starts on or before the ice entry and ends on or after
                    // the exit, which encloses the whole window.
                    if (Parameter != null && Parameter.IsEventInIceCondition && StartDate <= Parameter.EventEntryDate && EndDate >= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    if (Parameter != null && !Parameter.IsEventInIceCondition && EndDate >= Parameter.EventEntryDate && EndDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    // The enclosing check for the non-ice case. Example: entry at T, exit at T+4h,
                    // start at T−1h, end at T+5h. Neither end falls inside the window, so the two
                    // window checks do not match, but this one does.
                    if (Parameter != null && !Parameter.IsEventInIceCondition && StartDate <= Parameter.EventEntryDate && EndDate >= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    // Equal dates are rejected as well, so a zero-length range fails. Example:
                    // start and end both at T gives this message.
                    if (EndDate <= StartDate)
                    {
                        return $"End date cannot be less than or equal to start date.";
                    }


                    return null;

                });

                // The distance rule only requires a value, except for sea-passage records, which
                // also get an upper bound.
                AddPropertyValidation(() => FcdDistance, () =>
                {
                    if (FcdDistance == null)
                        return $"{"Distance Travelled Value"} cannot be blank.";

                    // The bound is strict. Example: with ExpectedDistance 120, a distance of 125
                    // fails and 120 passes.
                    if (Parameter != null && Parameter.IsFromSeaPassage && FcdDistance != null && Parameter.ExpectedDistance != null && FcdDistance > Parameter.ExpectedDistance)
                    {
                        return $"Distance cannot be greater than actual travelled distance {Parameter.ExpectedDistance}.";
                    }

                    // On a sea passage with no ExpectedDistance, every entered distance fails, and
                    // the message shows 0 as the limit.
                    if (Parameter != null && Parameter.IsFromSeaPassage && FcdDistance != null && Parameter.ExpectedDistance == null)
                    {
                        return $"Distance cannot be greater than actual travelled distance {0}.";
                    }

                    return null;
                });

            }
        }

        /// <summary>
        /// Same shape as the voyage adjustment rules, but without lat/long checks, with labels
        /// taken from StartDateString and EndDateString and with berthing wording. It ends by
        /// asking AttributeDetail to add its own container rules for the sea-passage flag. Does
        /// nothing when no Entity is attached.
        /// </summary>
        public void CreateContainerValidation()
        {
            if (Entity != null)
            {
                ValidationRules.Clear();
                AddPropertyValidation(() => StartDate, () =>
                {
                    if (StartDate == null)
                        return $"{StartDateString} cannot be blank.";

                    // A berthing time before EospDate is rejected unless the record comes from a
                    // sea passage or is in ice. With EospDate unset (MinValue), this check never
                    // matches.
                    if (StartDate < EospDate && !Parameter.IsFromSeaPassage && !Parameter.IsEventInIceCondition)
                    {
                        return $"Berthing Time Cannot Be Less Than Eosp Date {EospDate}.";
                    }

                    // For a sea passage outside ice, IsSeaPassageEOSP picks the bound. When it is
                    // false, LastEventDate is used; when true, the next check uses
                    // Parameter.FaopDate. Both messages name the previous report date.
                    if (!IsSeaPassageEOSP && StartDate < Parameter.LastEventDate && Parameter.IsFromSeaPassage && !Parameter.IsEventInIceCondition)
                    {
                        return $"Start Date Cannot Be Less Than Previous Report Date {Parameter.LastEventDate}.";
                    }

                    if (IsSeaPassageEOSP && StartDate < Parameter.FaopDate && Parameter.IsFromSeaPassage && !Parameter.IsEventInIceCondition)
                    {
                        return $"Start Date Cannot Be Less Than Previous Report Date {Parameter.FaopDate}.";
                    }

                    if (Parameter != null && Parameter.IsEventInIceCondition && StartDate < Parameter.LastEventDateFromIceConditionEntry)
                    {
                        return $"Start Date Cannot Be Less Than Previous Report Date {Parameter.LastEventDateFromIceConditionEntry}.";
                    }

                    if (Parameter != null && Parameter.IsEventInIceCondition && StartDate >= Parameter.EventEntryDate && Parameter.EventExitDate != null && StartDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    if (Parameter != null && !Parameter.IsEventInIceCondition && StartDate >= Parameter.EventEntryDate && StartDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    return null;
                });
                AddPropertyValidation(() => EndDate, () =>
                {
                    if (EndDate == null)
                        return $"{EndDateString} cannot be blank.";

                    // Outside a sea passage, unberthing is capped by Parameter.FaopDate when one
                    // is given. Unlike the voyage rule, this cap also applies in ice.
                    if (Parameter != null && !Parameter.IsFromSeaPassage && Parameter.FaopDate != null && EndDate > Parameter.FaopDate)
                    {
                        return $"Unberthing Time Cannot Be More Than Faop Date {Parameter.FaopDate}.";
                    }

                    // Reads Parameter without a null test, so Parameter must be assigned before an
                    // EndDate is validated with these rules.
                    if (EndDate > Parameter.CurrentNoonDate && Parameter.IsFromSeaPassage)
                    {
                        return $"End Date Cannot Be More Than Current Report Date {Parameter.CurrentNoonDate}.";
                    }

                    if (Parameter != null && Parameter.IsEventInIceCondition && EndDate > Parameter.EventEntryDate)
                    {
                        return $"CII correction cannot be added after ice condition entry {Parameter.EventEntryDate}.";
                    }

                    if (Parameter != null && Parameter.IsEventInIceCondition && EndDate >= Parameter.EventEntryDate && Parameter.EventExitDate != null && EndDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    // Rejects a range that encloses the whole ice window, as in the voyage
                    // adjustment rules.
                    if (Parameter != null && Parameter.IsEventInIceCondition && StartDate <= Parameter.EventEntryDate && EndDate >= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    if (Parameter != null && !Parameter.IsEventInIceCondition && EndDate >= Parameter.EventEntryDate && EndDate <= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    if (Parameter != null && !Parameter.IsEventInIceCondition && StartDate <= Parameter.EventEntryDate && EndDate >= Parameter.EventExitDate)
                    {
                        return $"CII correction cannot be added during ice operation {Parameter.EventEntryDate} and {Parameter.EventExitDate}";
                    }

                    // An unberthing time equal to the berthing time is rejected, as well as an
                    // earlier one.
                    if (EndDate <= StartDate)
                    {
                        return $"Unberthing Date cannot be less than Berthing Date.";
                    }

                    return null;

                });
                // Rules are added to AttributeDetail only if it exists at the time of this call;
                // an AttributeDetail assigned later gets no rules from here. Parameter is read
                // here too.
                if (AttributeDetail != null)
                {
                    AttributeDetail.CreateContainerValidations(Parameter.IsFromSeaPassage);
                }
            }
        }

        /// <summary>
        /// Adds inclusive range rules for the degree and minute parts of both positions, plus
        /// non-null rules for the four indicator strings. It does not clear existing rules, so the
        /// caller clears first, as CreateVoyageAdjustmentValidation does.
        /// </summary>
        void LatLongValidation()
        {
            // Bounds are inclusive: 0 and 90 pass, while 90.5 and −1 fail. Null gets its own
            // message before the range test.
            AddPropertyValidation(() => StartLat1, () =>
            {
                if (StartLat1 == null)
                    return "Latitude Degrees cannot be empty";
                else if (StartLat1 < 00 || StartLat1 > 90)
                    return "Degree value should be between 0 to 90.";
                return null;
            });

            // Minutes accept values up to 59.99 inclusive: 59.99 passes, while 59.995 and 60 fail.
            AddPropertyValidation(() => StartLat2, () =>
            {
                if (StartLat2 == null)
                    return "Latitude Minutes cannot be empty";
                else if (StartLat2 < 00 || StartLat2 > 59.99M)
                    return "Minutes value should be between 0 to 59.99.";
                return null;
            });

            // End latitude degrees use the same 0 to 90 range, and the messages match the start
            // rule word for word.
            AddPropertyValidation(() => EndtLat1, () =>
            {
                if (EndtLat1 == null)
                    return "Latitude Degrees cannot be empty";
                else if (EndtLat1 < 00 || EndtLat1 > 90)
                    return "Degree value should be between 0 to 90.";
                return null;
            });

            AddPropertyValidation(() => EndLat2, () =>
            {
                if (EndLat2 == null)
                    return "Latitude Minutes cannot be empty";
                else if (EndLat2 < 00 || EndLat2 > 59.99M)
                    return "Minutes value should be between 0 to 59.99.";
                return null;
            });

            // Longitude degrees allow 0 to 180 inclusive, so 180 passes and 180.01 fails.
            AddPropertyValidation(() => StartLong1, () =>
            {
                if (StartLong1 == null)
                    return "Longitude Degrees cannot be empty";
                else if (StartLong1 < 00 || StartLong1 > 180)
                    return "Degree value should be between 0 to 180.";
                return null;
            });

            AddPropertyValidation(() => StartLong2, () =>
            {
                if (StartLong2 == null)
                    return "Longitude Minutes cannot be empty";
                else if (StartLong2 < 00 || StartLong2 > 59.99M)
                    return "Minutes value should be between 0 to 59.99.";
                return null;
            });

            // EndtLong1 is validated like the other degree fields, even though its setter calls no
            // hooks.
            AddPropertyValidation(() => EndtLong1, () =>
            {
                if (EndtLong1 == null)
                    return "Longitude Degrees cannot be empty";
                else if (EndtLong1 < 00 || EndtLong1 > 180)
                    return "Degree value should be between 0 to 180.";
                return null;
            });

            AddPropertyValidation(() => EndLong2, () =>
            {
                if (EndLong2 == null)
                    return "Longitude Minutes cannot be empty";
                else if (EndLong2 < 00 || EndLong2 > 59.99M)
                    return "Minutes value should be between 0 to 59.99.";
                return null;
            });

            // Indicators are tested only for null, so an empty string passes. These rules return
            // string.Empty when valid, while the rules above return null.
            AddPropertyValidation(() => StartLatIndicator, () => StartLatIndicator == null ? $"{"Start Latitude Indicator Value"} cannot be blank." : string.Empty);
            AddPropertyValidation(() => EndLatIndicator, () => EndLatIndicator == null ? $"{"End Latitude Indicator Value"} cannot be blank." : string.Empty);
            AddPropertyValidation(() => StartLongIndicator, () => StartLongIndicator == null ? $"{"Start Longitude Indicator Value"} cannot be blank." : string.Empty);
            AddPropertyValidation(() => EndLongIndicator, () => EndLongIndicator == null ? $"{"End Longitude Indicator Value"} cannot be blank." : string.Empty);

        }
        /// <summary>
        /// Replaces any earlier rules with a single Remark rule. Unlike the other Create methods,
        /// it tests ValidationRules for null and runs even with no Entity; in that case Remark
        /// reads null and the rule fails.
        /// </summary>
        public void CreateStatmentValidation()
        {
            if (ValidationRules != null)
            {
                ValidationRules.Clear();
            }
            // IsNullOrWhiteSpace rejects null, empty and blank text, so a statement made only of
            // spaces fails.
            AddPropertyValidation(() => Remark, () => string.IsNullOrWhiteSpace(Remark) ? $"{"Statement"} cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Releases each child view model in turn and nulls its field directly rather than through
        /// the property setters. base.Cleanup runs last, after the children are released. The
        /// document collections, Parameter and FuelConsumptions are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            if (_attributeDetail != null)
            {
                _attributeDetail.Cleanup();
                _attributeDetail = null;
            }

            if (_detailWizardStepView != null)
            {
                _detailWizardStepView.Cleanup();
                _detailWizardStepView = null;
            }

            if (_statementsAndDocumentsWizardStepView != null)
            {
                _statementsAndDocumentsWizardStepView.Cleanup();
                _statementsAndDocumentsWizardStepView = null;
            }

            if (_summaryWizardStepView != null)
            {
                _summaryWizardStepView.Cleanup();
                _summaryWizardStepView = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
                                    
            // The attribute collection is cleaned up and dropped after the header, so the
            // individual attribute view models are released only through the collection's own
            // Cleanup.
            if (_attributelist != null)
            {
                _attributelist.Cleanup();
                _attributelist = null;

            }
            if (_cIICalculationFactors != null)
            {
                _cIICalculationFactors = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the generated setters. A Changing hook can rewrite the incoming
        /// value through ref; a Changed hook runs only after a real change. A hook with no body in
        /// another part of the class does nothing when called.
        /// </summary>
        partial void OnFcdIdChanging(ref string value);
        partial void OnFcdIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnPlkIdFuelCorrectionTypeChanging(ref string value);
        partial void OnPlkIdFuelCorrectionTypeChanged();
        /// <summary>
        /// Only the Changing hooks are declared for StartDate and EndDate, because their Changed
        /// counterparts are ordinary methods implemented above.
        /// </summary>
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnPlkIdUnitChanging(ref string value);
        partial void OnPlkIdUnitChanged();
        partial void OnRemarkChanging(ref string value);
        partial void OnRemarkChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnFcdDistanceChanging(ref decimal? value);
        partial void OnFcdDistanceChanged();
        partial void OnTotalFoChanging(ref decimal? value);
        partial void OnTotalFoChanged();
        partial void OnTotalLsfoChanging(ref decimal? value);
        partial void OnTotalLsfoChanged();
        partial void OnTotalDoChanging(ref decimal? value);
        partial void OnTotalDoChanged();
        partial void OnTotalGoChanging(ref decimal? value);
        partial void OnTotalGoChanged();
        partial void OnTotalLngChanging(ref decimal? value);
        partial void OnTotalLngChanged();
        partial void OnTotalLngCargoChanging(ref decimal? value);
        partial void OnTotalLngCargoChanged();
        partial void OnTotalLpgPropaneChanging(ref decimal? value);
        partial void OnTotalLpgPropaneChanged();
        partial void OnTotalLpgButaneChanging(ref decimal? value);
        partial void OnTotalLpgButaneChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnUnitNameChanging(ref string value);
        partial void OnUnitNameChanged();
        partial void OnAttachmentCountChanging(ref int value);
        partial void OnAttachmentCountChanged();
        partial void OnUniqueIdenifierChanging(ref Guid value);
        partial void OnUniqueIdenifierChanged();
        partial void OnPlkIdFuelCorrectionParentChanging(ref string value);
        partial void OnPlkIdFuelCorrectionParentChanged();
        partial void OnAttributeDetailsChanging(ref List<PosFuelCorrectionAttributeDetail> value);
        partial void OnAttributeDetailsChanged();
        partial void OnStartLatIndicatorChanging(ref string value);
        partial void OnStartLatIndicatorChanged();
        partial void OnEndLatIndicatorChanging(ref string value);
        partial void OnEndLatIndicatorChanged();
        partial void OnStartLongIndicatorChanging(ref string value);
        partial void OnStartLongIndicatorChanged();
        partial void OnEndLongIndicatorChanging(ref string value);
        partial void OnEndLongIndicatorChanged();
        partial void OnStartLat1Changing(ref decimal? value);
        partial void OnStartLat1Changed();
        partial void OnEndtLat1Changing(ref decimal? value);
        partial void OnEndtLat1Changed();
        partial void OnStartLat2Changing(ref decimal? value);
        partial void OnStartLat2Changed();
        partial void OnEndLat2Changing(ref decimal? value);
        partial void OnEndLat2Changed();
        partial void OnStartLong1Changing(ref decimal? value);
        partial void OnStartLong1Changed();
        /// <summary>
        /// EndtLong1 has no hook declarations, matching its setter, which calls none.
        /// </summary>
        partial void OnStartLong2Changing(ref decimal? value);
        partial void OnStartLong2Changed();
        partial void OnEndLong2Changing(ref decimal? value);
        partial void OnEndLong2Changed();
    }
}
