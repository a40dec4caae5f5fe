/*
 * Wraps a BunkerDetail entity so bunker delivery records can be edited, validated and given
 * attachments in the voyage-reporting screens. Most properties pass straight through to the
 * entity: they call AddConditionalIsDirty only when the value really changes, and they raise
 * change notification on every set. Some derived state is held in fields: the grade, the activity
 * type, the courier flag and the status label, short code and KPI. Every constructor ends in
 * OnInitialised, which sets the status, rebuilds grade and activity state for saved records,
 * creates the attachment collection and registers the validation rules. Changes to the activity
 * type, the supply dates or the lube oil type re-raise the properties that depend on them, so
 * their rules run again, and invoke host callbacks. Cleanup detaches subscribers and releases the
 * attachment collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.CommonServices;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Common.Constants;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BunkerDetailViewModel : BaseEntityWrapper<BunkerDetail>
    {
        #region Events

        /// <summary>
        /// Cleanup removes every subscriber. The GradeType setter in this class does not raise this
        /// event.
        /// </summary>
        public event EventHandler GradeTypeChanged;
        /// <summary>
        /// Raised through OnLubOilGradeTypeChanged only when the LubOilGradeType setter stores a
        /// new value. The sender is this view model and the args are EventArgs.Empty.
        /// </summary>
        public event EventHandler LubeOilTypeChanged;
        /// <summary>
        /// Invoked last by OnPlkIdBunkerActivtyTypeChanged, after BunkerType and the dependent
        /// fields have been raised again. A null callback is skipped.
        /// </summary>
        public Action OnBunkeringTypeChanged;
        /// <summary>
        /// Invoked at the start of NavigateToBunkeringTab, before either navigation path runs.
        /// </summary>
        public Action OnNavigationCloseVcallOut;

        #endregion Events

        #region private variable
        /// <summary>
        /// Not stored on the entity. It is forwarded unchanged in the VoyageListParameter built by
        /// NavigateToBunkeringTab.
        /// </summary>
        private PortEventConditionResponse _portEventConditionResponse;
        /// <summary>
        /// These three fields are written together by SetStatusDetails through their public
        /// setters. An unmatched status key leaves them as they were.
        /// </summary>
        private string _statusShortCode;
        private string _status;
        private KPI _statusKPI;
        /// <summary>
        /// Rebuilt in OnInitialised from FuelTypeId or LubOilGradeType for saved records. Its PlkId
        /// drives IsLubeOil and IsLng, which in turn change several validation rules.
        /// </summary>
        private VesselApplicableFuelDetailsResponse _gradeType;
        private Lookup _supplyGrade;
        private bool _isOtherGrdType;
        /// <summary>
        /// Set directly in OnInitialised and through BunkerType in OnPlkIdBunkerActivtyTypeChanged.
        /// Null means no activity type.
        /// </summary>
        private BunkeringType? _bunkerType;
        /// <summary>
        /// Created once in OnInitialised, handed to the attachments dialog, and cleaned up and
        /// nulled in Cleanup.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// When true, NavigateToBunkeringTab calls OnLCVBunkeringTabSelect instead of navigating
        /// away.
        /// </summary>
        private bool _isFromPortCallDialog;
        /// <summary>
        /// Receives the record's PbnId when the bunkering tab is requested from inside the port
        /// call dialog.
        /// </summary>
        public Action<string> OnLCVBunkeringTabSelect;
        #endregion

        #region Public Property

        /// <summary>
        /// An empty activity type counts as bunkering, so records saved before the type existed
        /// keep the bunkering-only checks (supplier quantity, MARPOL and supplier sample numbers).
        /// </summary>
        public bool IsBunkering => string.IsNullOrWhiteSpace(PlkIdBunkerActivtyType) || PlkIdBunkerActivtyType == BunkeringType.Bunker.GetKeyValue();

        /// <summary>
        /// Uses the literal id "O", the same id OnInitialised gives to the lube oil grade it
        /// builds.
        /// </summary>
        public bool IsLubeOil => GradeType != null && GradeType.PlkId == "O";

        /// <summary>
        /// Compares with the key value of FuelType.L, not the member name. A null grade gives
        /// false, so a new record with no grade counts as neither LNG nor lube oil.
        /// </summary>
        public bool IsLng => GradeType != null && GradeType.PlkId == FuelType.L.GetKeyValue();

        /// <summary>
        /// Gets the number of attachments stored with the bunker record.
        /// </summary>
        public int AttachmentCount => Entity != null ? Entity.AttachmentCount : 0;

        /// <summary>
        /// Counts only items not marked deleted when the collection is loaded; if no such item
        /// exists it falls back to the stored AttachmentCount.
        /// </summary>
        public bool HasAttachments => Items?.Where(item => !item.IsDeleted).Count() > 0 ? true : AttachmentCount > 0;

        #endregion Public Property

        #region Entity Property to track IsDirty.

        #region General Proerty

        /// <summary>
        /// Like the other entity-backed properties, this setter does nothing at all while Entity is
        /// null. Otherwise it marks the record dirty only on a real change but raises notification
        /// every time.
        /// </summary>
        public DateTime? DateSampleSent
        {
            get { return Entity?.DateSampleSent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateSampleSent, value))
                    {
                        Entity.DateSampleSent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateSampleSent);
                }
            }
        }

        /// <summary>
        /// Validated below to lie between 0.001 and 2 inclusive. It may be blank for LNG, and for
        /// lube oil on a bunkering record.
        /// </summary>
        public float? Density
        {
            get { return Entity?.Density; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Density, value))
                    {
                        Entity.Density = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Density);
                }
            }
        }

        public DateTime? NonCourierDate
        {
            get { return Entity?.NonCourierDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NonCourierDate, value))
                    {
                        Entity.NonCourierDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NonCourierDate);
                }
            }
        }

        /// <summary>
        /// A pass-through to the entity with no side effects beyond dirty tracking and
        /// notification.
        /// </summary>
        public bool? OilGradeTypeIsHighSulphur
        {
            get { return Entity?.OilGradeTypeIsHighSulphur; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilGradeTypeIsHighSulphur, value))
                    {
                        Entity.OilGradeTypeIsHighSulphur = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OilGradeTypeIsHighSulphur);
                }
            }
        }

        /// <summary>
        /// SetStatusDetails reads this first: true forces the Inactive/D/Amber status. Setting it
        /// here does not recompute the status.
        /// </summary>
        public bool? PbnDeleted
        {
            get { return Entity?.PbnDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PbnDeleted, value))
                    {
                        Entity.PbnDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PbnDeleted);
                }
            }
        }

        /// <summary>
        /// Required by the validation rules for every grade and activity type.
        /// NavigateToBunkeringTab always sends IsBunkeringLCVMissing as true.
        /// </summary>
        public decimal? PbnLcv
        {
            get { return Entity?.PbnLcv; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PbnLcv, value))
                    {
                        Entity.PbnLcv = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PbnLcv);
                }
            }
        }

        /// <summary>
        /// Required for every grade and activity type. Only a missing value is rejected; there is
        /// no range check.
        /// </summary>
        public decimal? PbnViscosity
        {
            get { return Entity?.PbnViscosity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PbnViscosity, value))
                    {
                        Entity.PbnViscosity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PbnViscosity);
                }
            }
        }

        /// <summary>
        /// A plain pass-through. No validation rule is registered for it.
        /// </summary>
        public DateTime? ReportDate
        {
            get { return Entity?.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// Required whatever the grade or activity type, unlike SupplierQuantity, which depends on
        /// IsBunkering.
        /// </summary>
        public float? ShipQuantity
        {
            get { return Entity?.ShipQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipQuantity, value))
                    {
                        Entity.ShipQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShipQuantity);
                }
            }
        }

        /// <summary>
        /// Validated to lie above 0 and at most 9. A blank value is accepted for LNG, and for lube
        /// oil when bunkering.
        /// </summary>
        public float? SulphurBdmPercent
        {
            get { return Entity?.SulphurBdmPercent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SulphurBdmPercent, value))
                    {
                        Entity.SulphurBdmPercent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SulphurBdmPercent);
                }
            }
        }

        /// <summary>
        /// Only values above 9999.99 are rejected, so null, zero and negative values all pass.
        /// </summary>
        public decimal? SulphurLab
        {
            get { return Entity?.SulphurLab; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SulphurLab, value))
                    {
                        Entity.SulphurLab = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SulphurLab);
                }
            }
        }

        /// <summary>
        /// Its rule depends on IsBunkering, which is why OnPlkIdBunkerActivtyTypeChanged raises
        /// this property again.
        /// </summary>
        public decimal? SupplierQuantity
        {
            get { return Entity?.SupplierQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierQuantity, value))
                    {
                        Entity.SupplierQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierQuantity);
                }
            }
        }

        /// <summary>
        /// On a real change, OnSupplyEndedChanged raises SupplyStarted, so the start rule compares
        /// against the new end.
        /// </summary>
        public DateTime? SupplyEnded
        {
            get { return Entity?.SupplyEnded; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplyEnded, value))
                    {
                        Entity.SupplyEnded = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so the re-raised SupplyStarted rule
                        // sees the new end date.
                        OnSupplyEndedChanged();
                    }

                    RaisePropertyChanged(() => SupplyEnded);
                }
            }
        }

        /// <summary>
        /// Mirrors SupplyEnded: a real change raises SupplyEnded so the end rule is checked against
        /// the new start.
        /// </summary>
        public DateTime? SupplyStarted
        {
            get { return Entity?.SupplyStarted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplyStarted, value))
                    {
                        Entity.SupplyStarted = value;
                        AddConditionalIsDirty();
                        OnSupplyStartedChanged();
                    }

                    RaisePropertyChanged(() => SupplyStarted);
                }
            }
        }
        /// <summary>
        /// Returns Guid.Empty when no entity is wrapped.
        /// </summary>
        public Guid UniqueIdentifier
        {
            get { return Entity?.UniqueIdentifier ?? default(Guid); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }
        #endregion General Proerty

        #endregion Entity Property to track IsDirty.

        #region Initialization and Invoke

        /// <summary>
        /// Status is set for every record, but grade, activity type and courier flag are rebuilt
        /// only for saved records; new records start with no grade, so the grade check fails until
        /// one is picked. Validations are registered last, once the derived state exists.
        /// </summary>
        private void OnInitialised()
        {
            // Runs for new and saved records alike, before any grade or activity state is built.
            SetStatusDetails();

            if (!IsNew)
            {
                // "O" marks lube oil, which is not parsed as a FuelType; any other non-empty id
                // must map to a FuelType key or Enum.Parse throws.
                if (!String.IsNullOrWhiteSpace(FuelTypeId) && FuelTypeId != "O")
                {
                    // FuelTypeId holds a key value. It is mapped to the FuelType member name,
                    // parsed, and then its description and key are copied into a grade response
                    // built here.
                    var fuelType = (FuelType)Enum.Parse(typeof(FuelType), EnumsHelper.GetEnumItemFromKeyValue(typeof(FuelType), FuelTypeId));
                    _gradeType = new VesselApplicableFuelDetailsResponse()
                    {
                        PlkName = EnumsHelper.GetDescription(fuelType),
                        PlkId = EnumsHelper.GetKeyValue(fuelType)
                    };
                }
                else if (!string.IsNullOrWhiteSpace(LubOilGradeType))
                {
                    // Reached when FuelTypeId is blank or "O" and a lube oil type is stored. If
                    // FuelTypeId is "O" but no lube oil type exists, the grade stays null and the
                    // grade rule fails.
                    _gradeType = new VesselApplicableFuelDetailsResponse()
                    {
                        PlkName = "Lube Oil",
                        PlkId = "O"
                    };
                }

                // Older records with no activity type are written back as Bunker on the entity
                // itself, bypassing the setter, so loading does not mark the record dirty.
                if (string.IsNullOrWhiteSpace(PlkIdBunkerActivtyType))
                {
                    Entity.PlkIdBunkerActivtyType = EnumsHelper.GetKeyValue(BunkeringType.Bunker);
                }

                // This runs after the default above, so GetEnum never receives an empty id here.
                _bunkerType = GetEnum<BunkeringType>(PlkIdBunkerActivtyType);

                // Courier is inferred only when neither a non-courier name nor a non-courier date
                // was stored; either one present means non-courier.
                _isCourier = string.IsNullOrWhiteSpace(NonCourierName) && !NonCourierDate.HasValue;


                // The fields above were written directly rather than through their setters, so
                // their bindings are notified here by hand.
                RaisePropertyChanged(() => GradeType);

                RaisePropertyChanged(() => IsCourier);
                RaisePropertyChanged(() => IsBunkering);
            }

            // The attachments dialog shows this list; a new record has no id yet, so there is
            // nothing to load.
            Items = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            // Any change to the document collection refreshes command state. Cleanup removes this
            // handler.
            Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            if (!IsNew)
            {
                // Only saved records load their existing documents. A new record starts with an
                // empty collection.
                Items.Refresh();
            }

            AddValidations();
        }

        private void OnPlkIdBunkerActivtyTypeChanged()
        {
            // An empty id gives a null BunkerType rather than calling GetEnum, which would fail on
            // an empty key.
            BunkerType = string.IsNullOrWhiteSpace(PlkIdBunkerActivtyType) ? null : GetEnum<BunkeringType>(PlkIdBunkerActivtyType);
            // IsBunkering reads PlkIdBunkerActivtyType directly, so it is raised again whenever
            // the id changes.
            RaisePropertyChanged(() => IsBunkering);
            // These fields' validation depends on IsBunkering, so they are raised again to re-run
            // their checks when the activity type changes.
            RaisePropertyChanged(() => MarpolNo);
            RaisePropertyChanged(() => SupplierOrBargeSampleNo);
            RaisePropertyChanged(() => SupplierQuantity);

            // Runs after the dependent validations have been raised, so the host sees the updated
            // state.
            OnBunkeringTypeChanged?.Invoke();
        }

        /// <summary>
        /// Start and end are validated against each other, so changing one raises the other to
        /// refresh its error.
        /// </summary>
        private void OnSupplyEndedChanged()
        {
            RaisePropertyChanged(() => SupplyStarted);
        }

        private void OnSupplyStartedChanged()
        {
            RaisePropertyChanged(() => SupplyEnded);
        }

        private void OnLubOilGradeTypeChanged()
        {
            // Raised only from the LubOilGradeType setter, and only after the entity already holds
            // the new value.
            LubeOilTypeChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion Initialization and Invoke


        #region Command

        private RelayCommand _openAttachmentsCommand;

        public RelayCommand OpenAttachmentsCommand
        {
            get
            {
                // Created on first access and cached. Enablement is decided by the
                // CanOpenAttachments check given at construction.
                return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments));
            }
        }

        private RelayCommand _navigateToBunkeringTabCommand;

        public RelayCommand NavigateToBunkeringTabCommand
        {
            get
            {
                // Built without a can-execute check, so it is always enabled.
                return _navigateToBunkeringTabCommand ?? (_navigateToBunkeringTabCommand = new RelayCommand(NavigateToBunkeringTab));
            }
        }
        #endregion Command

        #region Methods

        /// <summary>
        /// Deleted wins over any stored status. An empty status shows as OP/green, and an unknown
        /// non-empty status leaves the previous Status, short code and KPI untouched.
        /// </summary>
        private void SetStatusDetails()
        {
            // Deleted records show as Inactive in amber, whatever their environmental status.
            if (PbnDeleted == true)
            {
                Status = EnumsHelper.GetDescription(EnvironmentalStatus.Inactive);
                StatusShortCode = "D";
                StatusKPI = KPI.Amber;
            }
            else if (!string.IsNullOrWhiteSpace(EalIdStatus))
            {
                // Each branch compares the stored id with an EnvironmentalStatus key value. The
                // first match sets all three display fields.
                if (EalIdStatus == EnvironmentalStatus.OP.GetKeyValue())
                {
                    Status = EnumsHelper.GetDescription(EnvironmentalStatus.OP);
                    StatusShortCode = "P";
                    StatusKPI = KPI.Green;
                }
                else if (EalIdStatus == EnvironmentalStatus.OR.GetKeyValue())
                {
                    Status = EnumsHelper.GetDescription(EnvironmentalStatus.OR);
                    StatusShortCode = "RO";
                    StatusKPI = KPI.Green;
                }
                else if (EalIdStatus == EnvironmentalStatus.OA.GetKeyValue())
                {
                    Status = EnumsHelper.GetDescription(EnvironmentalStatus.OA);
                    StatusShortCode = "AP";
                    StatusKPI = KPI.Green;
                }
                else if (EalIdStatus == EnvironmentalStatus.OV.GetKeyValue())
                {
                    Status = EnumsHelper.GetDescription(EnvironmentalStatus.OV);
                    // OV and OU are the only statuses shown red. OP, OR, OA and an empty status
                    // show green.
                    StatusShortCode = "V";
                    StatusKPI = KPI.Red;
                }
                else if (EalIdStatus == EnvironmentalStatus.OU.GetKeyValue())
                {
                    Status = EnumsHelper.GetDescription(EnvironmentalStatus.OU);
                    StatusShortCode = "A";
                    StatusKPI = KPI.Red;
                }
            }
            else
            {
                Status = EnumsHelper.GetDescription(EnvironmentalStatus.OP);
                StatusShortCode = "P";
                StatusKPI = KPI.Green;
            }
        }

        /// <summary>
        /// The id is a key value, not the member name; it is mapped to the member name before
        /// parsing, and an unknown key makes Enum.Parse throw.
        /// </summary>
        private T GetEnum<T>(string id)
            where T : struct, IConvertible
        {
            // Example: with a key that EnumsHelper maps to the member name Bunker, this returns
            // BunkeringType.Bunker. An id with no matching member makes the parse throw.
            return (T)Enum.Parse(typeof(T), EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id));
        }

        #endregion Methods

        #region Validation

        private void AddValidations()
        {
            // Checks run in order and only the first failure is shown; a start exactly on EOSP
            // passes, but a start exactly on the cut-off date fails.
            AddPropertyValidation(() => SupplyStarted, () =>
            {
                if (SupplyStarted == null)
                {
                    return "Supply started date cannot be blank";
                }
                else if (EospDate != null && SupplyStarted != null && SupplyStarted < EospDate)
                {
                    return $"Supply Started Date cannot be less than {EospDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                else if (CutOffDate != null && SupplyStarted != null && SupplyStarted <= CutOffDate)
                {
                    return $"Supply Started Date cannot be less than or equal to Oil Record Book Part A Cut Off Date {CutOffDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                else if (SupplyEnded != null && SupplyStarted >= SupplyEnded)
                {
                    return "Supply start date cannot be greater than or equal to end date";
                }

                return null;
            });

            // The end may equal the FAOP date but not pass it, and may equal EOSP but not fall
            // before it.
            AddPropertyValidation(() => SupplyEnded, () =>
            {
                if (SupplyEnded == null)
                {
                    return "Supply end date cannot be blank";
                }
                else if (EospDate != null && SupplyEnded != null && SupplyEnded < EospDate)
                {
                    return $"Supply End Date cannot be less than {EospDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }
                else if (SupplyStarted != null && SupplyEnded <= SupplyStarted)
                {
                    return "Supply end date cannot be less than or equal to start date";
                }
                else if (FaopDate != null && SupplyEnded > FaopDate)
                {
                    return $"Supply End Date cannot be greater than {FaopDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}";
                }

                return null;
            });

            AddPropertyValidation(() => GradeType, () =>
            {
                // New records start with a null grade, and saved records whose grade could not be
                // rebuilt stay null, so this rule fails until a grade is assigned.
                if (GradeType == null)
                {
                    return "Grade fuel type cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => LubOilGradeType, () =>
            {
                // Lube oil type is required only when the chosen grade is lube oil.
                if (IsLubeOil && string.IsNullOrWhiteSpace(LubOilGradeType))
                {
                    return "Lube oil type cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => GrdId, () =>
            {
                // Checks only that the supply grade id is present; its value is not checked
                // against any list.
                if (string.IsNullOrWhiteSpace(GrdId))
                {
                    return "Grade fuel supply cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => SupplierQuantity, () =>
            {
                // Supplier quantity is required only for bunkering; ship quantity is required for
                // every activity type.
                if (IsBunkering && !SupplierQuantity.HasValue)
                {
                    return "Supplier quantity cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => ShipQuantity, () =>
            {
                if (!ShipQuantity.HasValue)
                {
                    return "Ship quantity cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => MarpolNo, () =>
            {
                // LNG grades are exempt from both sample numbers, and so is any activity that is
                // not bunkering.
                if (IsBunkering && !IsLng && string.IsNullOrWhiteSpace(MarpolNo))
                {
                    return "Marpol sample no. cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => SupplierOrBargeSampleNo, () =>
            {
                if (IsBunkering && !IsLng && string.IsNullOrWhiteSpace(SupplierOrBargeSampleNo))
                {
                    return "supplier or barge sample no. cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => SulphurBdmPercent, () =>
            {
                if (!SulphurBdmPercent.HasValue)
                {
                    // Precedence is (IsBunkering && IsLubeOil) || IsLng, so an LNG grade may leave
                    // sulphur blank whatever the activity type, while lube oil may only when
                    // bunkering.
                    return IsBunkering && IsLubeOil || IsLng ? null : "Sulphur BDN % cannot be blank";
                }
                else if (SulphurBdmPercent <= 0)
                {
                    return "Sulphur BDN % cannot be less than or equal to zero";
                }
                else if (SulphurBdmPercent > 9)
                {
                    return "Sulphur BDN % cannot be greater than 9.0";
                }
                return null;
            });

            AddPropertyValidation(() => Density, () =>
            {
                if (Density == null)
                {
                    // Same grouping as the sulphur rule: blank density is allowed for LNG always
                    // and for lube oil only on a bunkering record.
                    return IsBunkering && IsLubeOil || IsLng ? null : "Density cannot be blank";
                }
                else if (Density < 0.001f || Density > 2)
                {
                    return "Density should be between 0.001 to 2.0";
                }
                return null;
            });

            AddPropertyValidation(() => SulphurLab, () =>
            {
                // Only an upper bound applies; a blank lab sulphur value is accepted.
                if (SulphurLab.HasValue && SulphurLab > 9999.99m)
                {
                    // The limit is written into the message with string.Format, so the message
                    // shows the same 9999.99 bound.
                    return string.Format("Sulphur % as per Lab Analysis cannot be greater than {0}", 9999.99m);
                }
                return null;
            });

            AddPropertyValidation(() => PlkIdBunkerActivtyType, () =>
            {
                // OnInitialised writes Bunker into saved records with an empty type, so in
                // practice this mainly fails on new records until a type is chosen.
                if (string.IsNullOrWhiteSpace(PlkIdBunkerActivtyType))
                {
                    return "Bunker type cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => PbnMethaneNumberBdn, () =>
            {
                // PbnMethaneNumberBdn is held in a field of this view model, not on the entity, so
                // its rule reflects only what was set on this instance.
                if (string.IsNullOrWhiteSpace(PbnMethaneNumberBdn))
                {
                    // Methane number is required only for LNG grades.
                    return IsLng ? string.Format("{0} cannot be blank", "Methane No.") : null;
                }
                return null;
            });

            // Viscosity and lower calorific value are required for every grade and activity type.
            AddPropertyValidation(() => PbnViscosity, () =>
            {
                if (!PbnViscosity.HasValue)
                {
                    return string.Format("{0} cannot be blank", "Viscosity");
                }
                return null;
            });

            AddPropertyValidation(() => PbnLcv, () =>
            {
                if (!PbnLcv.HasValue)
                {
                    return string.Format("{0} cannot be blank", "Lower Calorific Value");
                }
                return null;
            });
        }

        #endregion Validation

        #region Open Attachments

        private void OpenAttachments()
        {
            // The current item collection is passed on so the dialog works with the items already
            // loaded here.
            var parameters = new Dictionary<string, object>
                {
                    {"ParentId", ID},
                    {"SourceId", null},
                    {"AttachmentParameters", GetAttachmentParameters()},
                    {"Attachments", _items }
                };

            // The dialog receives the same collection instance held in _items, so changes made
            // there reach the OnDocumentCollectionChanged handler set up in OnInitialised.
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, parameters);
        }

        private AttachmentParameters GetAttachmentParameters()
        {
            // Built fresh on each call from the current VesId and PbnId. The collection created in
            // OnInitialised keeps the values that were current at construction.
            return new AttachmentParameters
            {
                VesselId = VesId,
                SourceId = PbnId,
                DocumentSubModule = SubModule.Bunkering,
                Category = DocumentCategory.VoyageReporting,
                EtxId = "GLAS00000233"
            };
        }

        #endregion Open Attachments

        #region Cleanup

        /// <summary>
        /// Each handler is removed one by one before the event is nulled, so subscribers are no
        /// longer reachable from this view model after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (GradeTypeChanged != null)
            {
                foreach (EventHandler eventHandler in GradeTypeChanged.GetInvocationList())
                {
                    GradeTypeChanged -= eventHandler;
                }

                // Setting the event to null after removing each handler leaves its backing
                // delegate empty even if a subscriber was added during the loop.
                GradeTypeChanged = null;
            }

            if (LubeOilTypeChanged != null)
            {
                foreach (EventHandler eventHandler in LubeOilTypeChanged.GetInvocationList())
                {
                    LubeOilTypeChanged -= eventHandler;
                }

                LubeOilTypeChanged = null;
            }

            if (_items != null)
            {
                if (_items != null && _items.Any())
                {
                    // Items have their dirty flags cleared before the collection's own cleanup
                    // runs.
                    _items.ToList().ForEach(item => item.ClearIsDirty());
                }
                // Unsubscribed before cleanup so command state is no longer refreshed from this
                // collection once it is released.
                _items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                _items.Cleanup();
                _items = null;
            }

            if (_navigateToBunkeringTabCommand != null)
            {
                // Clearing the cached command makes a later access to
                // NavigateToBunkeringTabCommand build a new one.
                _navigateToBunkeringTabCommand = null;
            }

            // The base cleanup runs last, after this class has released its own subscribers and
            // collection.
            base.Cleanup();
        }


        /// <summary>
        /// The callout is closed first in both paths. Outside the port call dialog this opens the
        /// port call screen on the bunkering tab for this record; inside the dialog the host is
        /// told which record to select.
        /// </summary>
        private void NavigateToBunkeringTab()
        {
            OnNavigationCloseVcallOut?.Invoke();

            // IsFromPortCallDialog chooses the path: false navigates to the port call events
            // screen, true hands PbnId back to the hosting dialog.
            if (!IsFromPortCallDialog)
            {
                // The parameter opens the bunkering tab on this record by PbnId and always flags
                // the LCV as missing, with the stored port event condition passed along.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new VoyageListParameter
                {
                    VesselId = VesId,
                    PosId = PosId,
                    IsBunkeringTabSelected = true,
                    BunkeringId = PbnId,
                    IsBunkeringLCVMissing = true,
                    PortEventConditionResponse = _portEventConditionResponse
                });
            }
            else if (IsFromPortCallDialog && OnLCVBunkeringTabSelect != null)
            {
                OnLCVBunkeringTabSelect?.Invoke(PbnId);
            }
        }

        #endregion Cleanup

        /// <summary>
        /// Held only on this view model. Setting it neither touches the entity nor marks the record
        /// dirty.
        /// </summary>
        public PortEventConditionResponse PortEventConditionResponse
        {
            get { return _portEventConditionResponse; }
            set
            {
                _portEventConditionResponse = value;
                RaisePropertyChanged(() => PortEventConditionResponse);
            }
        }

        /// <summary>
        /// This and the next two properties are display values set by SetStatusDetails. They notify
        /// on every set, with no equality check.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public KPI StatusKPI
        {
            get { return _statusKPI; }
            set
            {
                _statusKPI = value;
                RaisePropertyChanged(() => StatusKPI);
            }
        }

        /// <summary>
        /// The setter only stores and notifies. It does not write FuelTypeId or LubOilGradeType to
        /// the entity and does not raise GradeTypeChanged.
        /// </summary>
        public VesselApplicableFuelDetailsResponse GradeType
        {
            get { return _gradeType; }
            set
            {
                _gradeType = value;
                RaisePropertyChanged(() => GradeType);
            }
        }

        /// <summary>
        /// Not written back to the entity. PlkIdBunkerActivtyType is the persisted value, and this
        /// mirrors it as an enum.
        /// </summary>
        public BunkeringType? BunkerType
        {
            get { return _bunkerType; }
            set
            {
                _bunkerType = value;
                RaisePropertyChanged(() => BunkerType);
            }
        }

        /// <summary>
        /// Replacing the collection through this setter does not move the
        /// OnDocumentCollectionChanged subscription made in OnInitialised.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Stored only on this view model and read by NavigateToBunkeringTab.
        /// </summary>
        public bool IsFromPortCallDialog
        {
            get { return _isFromPortCallDialog; }
            set
            {
                _isFromPortCallDialog = value;
                RaisePropertyChanged(() => IsFromPortCallDialog);
            }
        }

        /// <summary>
        /// A real change marks the record dirty and runs OnPlkIdBunkerActivtyTypeChanged, which
        /// updates BunkerType and re-raises the activity-dependent fields.
        /// </summary>
        public string PlkIdBunkerActivtyType
        {
            get { return Entity != null ? Entity.PlkIdBunkerActivtyType : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Setting the same id again skips the change handler, so
                    // OnBunkeringTypeChanged is not invoked, but notification is still raised.
                    if (!object.Equals(Entity.PlkIdBunkerActivtyType, value))
                    {
                        Entity.PlkIdBunkerActivtyType = value;
                        AddConditionalIsDirty();
                        OnPlkIdBunkerActivtyTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PlkIdBunkerActivtyType);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true for an existing entity.
        /// </summary>
        public BunkerDetailViewModel(BunkerDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity, and OnInitialised runs only after base construction, so Entity
        /// is already available to it.
        /// </summary>
        public BunkerDetailViewModel(BunkerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true when no entity is supplied.
        /// </summary>
        public BunkerDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created BunkerDetail, passing true where the entity constructor passes
        /// false, then runs the same OnInitialised.
        /// </summary>
        public BunkerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BunkerDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Set in OnInitialised for saved records from NonCourierName and NonCourierDate; after
        /// that it changes only through IsCourier.
        /// </summary>
        private bool _isCourier;
        private bool _canOpenAttachments;
        private string _pbnMethaneNumberBdn;

        /// <summary>
        /// Read by OnInitialised to rebuild GradeType. Changing it later updates the entity but not
        /// GradeType.
        /// </summary>
        public string FuelTypeId
        {
            get { return Entity != null ? Entity.FuelTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelTypeId, value))
                    {
                        Entity.FuelTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FuelTypeId);
                }
            }
        }

        /// <summary>
        /// Its rule applies only while the grade is lube oil. A real change raises
        /// LubeOilTypeChanged.
        /// </summary>
        public string LubOilGradeType
        {
            get { return Entity != null ? Entity.LubOilGradeType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LubOilGradeType, value))
                    {
                        Entity.LubOilGradeType = value;
                        AddConditionalIsDirty();
                        OnLubOilGradeTypeChanged();
                    }
                    RaisePropertyChanged(() => this.LubOilGradeType);
                }
            }
        }

        /// <summary>
        /// Used only at initialisation to infer IsCourier. Later edits do not recompute the courier
        /// flag.
        /// </summary>
        public string NonCourierName
        {
            get { return Entity != null ? Entity.NonCourierName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NonCourierName, value))
                    {
                        Entity.NonCourierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NonCourierName);
                }
            }
        }

        /// <summary>
        /// Re-raised when the activity type changes, because its rule requires a value only for
        /// non-LNG bunkering.
        /// </summary>
        public string MarpolNo
        {
            get { return Entity != null ? Entity.MarpolNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MarpolNo, value))
                    {
                        Entity.MarpolNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MarpolNo);
                }
            }
        }

        /// <summary>
        /// Follows the same rule as MarpolNo: required only when bunkering with a grade other than
        /// LNG.
        /// </summary>
        public string SupplierOrBargeSampleNo
        {
            get { return Entity != null ? Entity.SupplierOrBargeSampleNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrBargeSampleNo, value))
                    {
                        Entity.SupplierOrBargeSampleNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierOrBargeSampleNo);
                }
            }
        }

        /// <summary>
        /// Only stores and notifies. It does not call RaiseCanExecuteChanged on
        /// OpenAttachmentsCommand.
        /// </summary>
        public bool CanOpenAttachments
        {
            get { return _canOpenAttachments; }
            set
            {
                _canOpenAttachments = value;
                RaisePropertyChanged(() => CanOpenAttachments);
            }
        }

        /// <summary>
        /// SetStatusDetails maps this to the status fields. This setter does not recompute them.
        /// </summary>
        public string EalIdStatus
        {
            get { return Entity != null ? Entity.EalIdStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdStatus, value))
                    {
                        Entity.EalIdStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EalIdStatus);
                }
            }
        }

        /// <summary>
        /// A lower bound for both supply dates. The setter raises only this property, so supply
        /// date errors are re-checked when those dates are raised.
        /// </summary>
        public DateTime? EospDate
        {
            get { return Entity != null ? Entity.EospDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EospDate, value))
                    {
                        Entity.EospDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EospDate);
                }
            }
        }

        /// <summary>
        /// Strict lower bound for the supply start only. The supply end is not checked against it.
        /// </summary>
        public DateTime? CutOffDate
        {
            get { return Entity != null ? Entity.CutOffDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CutOffDate, value))
                    {
                        Entity.CutOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CutOffDate);
                }
            }
        }

        /// <summary>
        /// Upper bound, inclusive, for the supply end only.
        /// </summary>
        public DateTime? FaopDate
        {
            get { return Entity != null ? Entity.FaopDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaopDate, value))
                    {
                        Entity.FaopDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FaopDate);
                }
            }
        }

        public string GrdId
        {
            get { return Entity != null ? Entity.GrdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GrdId);
                }
            }
        }

        /// <summary>
        /// Stored in a field rather than on the entity, with no dirty tracking. Its rule requires a
        /// value only for LNG.
        /// </summary>
        public string PbnMethaneNumberBdn
        {
            get { return _pbnMethaneNumberBdn; }
            set
            {
                _pbnMethaneNumberBdn = value;
                RaisePropertyChanged(() => PbnMethaneNumberBdn);
            }
        }

        /// <summary>
        /// Used as the vessel id in both the attachment parameters and the port call navigation.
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

        /// <summary>
        /// Used as the attachment source id, the bunkering id for navigation and the value passed
        /// to OnLCVBunkeringTabSelect.
        /// </summary>
        public string PbnId
        {
            get { return Entity != null ? Entity.PbnId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PbnId, value))
                    {
                        Entity.PbnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PbnId);
                }
            }
        }

        /// <summary>
        /// Not stored on the entity. OnInitialised sets the field directly and raises IsCourier
        /// itself.
        /// </summary>
        public bool IsCourier
        {
            get { return _isCourier; }
            set
            {
                _isCourier = value;
                RaisePropertyChanged(() => IsCourier);
            }
        }
    }
}
