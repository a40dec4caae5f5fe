/*
 * Wraps one landed-inventory ODS response record so a view can bind to it. Each data property
 * reads from and writes to the wrapped Entity; a setter calls AddConditionalIsDirty only on a real
 * change and falls back to null, zero or false when there is no Entity. Every constructor calls
 * OnInitialised last, which registers the Mass and serial-number validation rules. Two lazily
 * built commands open the spare-part editor and the landing form, both keyed on VesselId, and are
 * enabled by VivId and LfdId. Cleanup cleans the owned serial-number child and drops handlers and
 * cached commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandedInventoryItemForODSResponseViewModel : BaseEntityWrapper<LandedInventoryItemForODSResponse>
    {
        /// <summary>
        /// Starts from a new blank entity and passes true as the third base argument; the
        /// entity-taking constructor below passes false there, with the same isStartMarkingDirty
        /// and trailing true.
        /// </summary>
        public LandedInventoryItemForODSResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LandedInventoryItemForODSResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the validation rules are registered once the
            // wrapper has its entity.
            OnInitialised();
        }

        /// <summary>
        /// Uses the base constructor's shorter form for an existing entity, leaving the other base
        /// arguments to the base class.
        /// </summary>
        public LandedInventoryItemForODSResponseViewModel(LandedInventoryItemForODSResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above, but the caller decides isStartMarkingDirty.
        /// </summary>
        public LandedInventoryItemForODSResponseViewModel(LandedInventoryItemForODSResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Private Variable(s)
        private Boolean _isSelected;
        /// <summary>
        /// Backing field for SerialNumberForDocuments; Cleanup cleans up the child it holds before
        /// clearing it.
        /// </summary>
        private ODSGasPartSerialNumberDetailViewModel _serialNumberForDocuments;
        #endregion
        #region Public Properties

        /// <summary>
        /// CanNavigateLandingForm enables the landing-form command from this value, and
        /// NavigateLandingForm passes it to select the form.
        /// </summary>
        public String LfdId
        {
            get { return Entity != null ? Entity.LfdId : null; }
            set
            {
                // Pattern shared by every property below: a null Entity drops the value silently,
                // only a real change marks the wrapper dirty, and the change notice is raised even
                // when the value is the same.
                if (Entity != null)
                {
                    // Equals compares by value here, so setting the same string again does not
                    // mark the record dirty.
                    if (!Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }
        public String FormNumber
        {
            get { return Entity != null ? Entity.FormNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormNumber, value))
                    {
                        Entity.FormNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormNumber);
                }
            }
        }
        /// <summary>
        /// Equals on two nullable dates compares their values, so null to null or the same date
        /// again is not a change and does not call AddConditionalIsDirty.
        /// </summary>
        public DateTime? LandingDate
        {
            get { return Entity != null ? Entity.LandingDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }
        public String PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// PortAndCountry puts this value in front of the comma.
        /// </summary>
        public String PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public String LfiId
        {
            get { return Entity != null ? Entity.LfiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfiId, value))
                    {
                        Entity.LfiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfiId);
                }
            }
        }
        /// <summary>
        /// CanViewSpareDetail reads this value to enable the spare command, and ViewSpareDetail
        /// passes it to the editor; the setter raises only its own change notice and does not call
        /// RaiseCanExecuteChanged on the command.
        /// </summary>
        public String VivId
        {
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public String PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public String OdsGasTypeId
        {
            get { return Entity != null ? Entity.OdsGasTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsGasTypeId, value))
                    {
                        Entity.OdsGasTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OdsGasTypeId);
                }
            }
        }
        public String OdsGasType
        {
            get { return Entity != null ? Entity.OdsGasType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsGasType, value))
                    {
                        Entity.OdsGasType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OdsGasType);
                }
            }
        }
        /// <summary>
        /// The serial-number rule in AddValidation reads this value, but only while
        /// IsValidateSerialNumber is true.
        /// </summary>
        public String SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        /// <summary>
        /// Both navigation methods put this value into a vessel-type UserMenuItem, and
        /// NavigateLandingForm also passes it directly as VesselId.
        /// </summary>
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public String CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        /// <summary>
        /// PortAndCountry puts this value after the comma.
        /// </summary>
        public String CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        /// <summary>
        /// ViewSpareDetail passes this value to the spare editor together with VivId.
        /// </summary>
        public String ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public String ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public String Maker
        {
            get { return Entity != null ? Entity.Maker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public String DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public String PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public String ReasonForLanding
        {
            get { return Entity != null ? Entity.ReasonForLanding : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonForLanding, value))
                    {
                        Entity.ReasonForLanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonForLanding);
                }
            }
        }
        /// <summary>
        /// Identifier properties like this one hold plain strings; the setter does not check them
        /// against any other property.
        /// </summary>
        public String PilId
        {
            get { return Entity != null ? Entity.PilId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }
        public String ConditionId
        {
            get { return Entity != null ? Entity.ConditionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }
        public String Condition
        {
            get { return Entity != null ? Entity.Condition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }
        public String LocationId
        {
            get { return Entity != null ? Entity.LocationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }
        public String Location
        {
            get { return Entity != null ? Entity.Location : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        public String SsnId
        {
            get { return Entity != null ? Entity.SsnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }
        /// <summary>
        /// The Mass rule registered in AddValidation reads this value: null fails as blank, and
        /// zero or below fails as not positive.
        /// </summary>
        public Decimal? Volume
        {
            get { return Entity != null ? Entity.Volume : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }
        /// <summary>
        /// Value types fall back to zero instead of null when there is no Entity, so a zero row
        /// number can mean either a real zero or no Entity.
        /// </summary>
        public Int32 RowNumber
        {
            get { return Entity != null ? Entity.RowNumber : 0; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints, so this is a value comparison, not a reference
                    // check.
                    if (!Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }
        public String EnzId
        {
            get { return Entity != null ? Entity.EnzId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnzId, value))
                    {
                        Entity.EnzId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnzId);
                }
            }
        }
        /// <summary>
        /// Falls back to zero like RowNumber, so a zero total cannot be told apart from an absent
        /// Entity.
        /// </summary>
        public Int32 TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to Entity.ManufacturerName with the same dirty and notice pattern; it
        /// is separate from the Maker property above.
        /// </summary>
        public String ManufacturerName
        {
            get { return Entity != null ? Entity.ManufacturerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManufacturerName, value))
                    {
                        Entity.ManufacturerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManufacturerName);
                }
            }
        }

        /// <summary>
        /// Reads and writes Entity.UniqueIdentifier only. UinqueIdentifier at the end of the class
        /// maps to a different Entity member, so setting one leaves the other unchanged.
        /// </summary>
        public String UniqueIdentifier
        {
            get { return Entity != null ? Entity.UniqueIdentifier : null; }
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

        /// <summary>
        /// Plain field, not a property: assigning it raises no change notice and does not mark the
        /// record dirty.
        /// </summary>
        public SearchSparePartResponse SparePartDetail;

        /// <summary>
        /// Read-only view of PortName and CountryName; nothing raises a change notice for it when
        /// either of them changes, so bound views keep the old text. With both null it shows just
        /// ", ".
        /// </summary>
        public string PortAndCountry
        {
            get
            {
                // When only one part is set, the output still has the separator: PortName "X" with
                // a null CountryName gives "X, ".
                return string.Format("{0}, {1}", this.PortName, this.CountryName);
            }
        }

        /// <summary>
        /// Plain fields with no change notice and no dirty tracking; they stay on the wrapper and
        /// never reach Entity.
        /// </summary>
        public Boolean IsAddedForCreateEvent;

        /// <summary>
        /// Like IsAddedForCreateEvent, this field starts at its default value (zero), stays on the
        /// wrapper and is not part of Entity.
        /// </summary>
        public int NewEventPartNumber;
        #endregion

        #region RelayCommands
        /// <summary>
        /// Cached command instance; Cleanup sets it back to null.
        /// </summary>
        private RelayCommand _viewSpareDetailCommand;
        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Built on first read and then reused, so the CanExecute delegate is only attached
                // once per instance.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand =
                                    new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }
        private RelayCommand _navigateLandingFormCommand;
        public RelayCommand NavigateLandingFormCommand
        {
            get
            {
                // Same lazy build as the spare-detail command; Cleanup clears the field so a later
                // read would build a fresh command.
                return _navigateLandingFormCommand ?? (_navigateLandingFormCommand =
                                    new RelayCommand(NavigateLandingForm, CanNavigateLandingForm));
            }
        }
        #endregion

        #region Action/Delegate
        /// <summary>
        /// Callers subscribe to be told when this row's selection changes; Cleanup sets it to null
        /// so the row stops holding its subscribers.
        /// </summary>
        public Action<LandedInventoryItemForODSResponseViewModel> OnSelcetionChanged;
        #endregion
        #region Functions

        /// <summary>
        /// Each constructor calls this once, so the validation rules are registered once per
        /// instance.
        /// </summary>
        private void OnInitialised()
        {
            AddValidation();
        }

        /// <summary>
        /// Registers the rules checked when the record is validated; each rule returns an empty
        /// string when the value passes.
        /// </summary>
        private void AddValidation()
        {
            // The rule is attached to Volume through the expression, and the delegate reads the
            // current Volume each time it runs, not the value at registration.
            AddPropertyValidation(() => Volume, () =>
            {
                // Volume is shown to the user as mass, so the messages say "Mass" and not
                // "Volume".
                if (!Volume.HasValue)
                    return "Mass cannot be blank.";

                // Zero is rejected as well as negative values, so the smallest valid mass is any
                // amount above zero, for example 0.01.
                if (Volume.Value <= 0)
                    return "Mass cannot be negative or equal to zero.";

                // Only reached when Volume has a value above zero; for example 2.5 passes, 0 fails
                // with the zero message and -1 fails with the same message.
                return string.Empty;
            });

            AddPropertyValidation(() => SerialNumber, () =>
            {
                // The serial number is only required while IsValidateSerialNumber is true;
                // whitespace alone counts as blank.
                if (IsValidateSerialNumber && string.IsNullOrWhiteSpace(SerialNumber))
                    return "Serial number cannot be blank.";

                // Worked cases: flag false with "  " passes; flag true with "  " fails as blank;
                // flag true with "SN1" passes.
                return string.Empty;
            });
        }

        /// <summary>
        /// The spare opens when the row names its inventory item.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // Whitespace-only or null VivId leaves the command disabled, for example "   " gives
            // false.
            return !string.IsNullOrWhiteSpace(VivId);
        }

        /// <summary>
        /// Opens the spare-part editor for this row's vessel, passing VivId and ComponentId so the
        /// editor starts on the matching spare.
        /// </summary>
        private void ViewSpareDetail()
        {
            // The vessel is handed over as a Vessel-type menu item whose Identifier is VesselId; a
            // null VesselId is passed on unchanged.
            var item = new UserMenuItem()
            {
                Identifier = this.VesselId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };

            // The null and true arguments are passed as they stand to the planned-maintenance
            // navigation.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, item, VivId, ComponentId, null, true);
        }

        /// <summary>
        /// The landing form opens when the row was landed under one.
        /// </summary>
        private bool CanNavigateLandingForm()
        {
            // A null, empty or whitespace-only LfdId leaves the landing-form command disabled.
            return !string.IsNullOrWhiteSpace(LfdId);
        }

        /// <summary>
        /// Opens the landing form that this row was landed under, marked as entered from another
        /// view.
        /// </summary>
        private void NavigateLandingForm()
        {
            // The same vessel menu item as in ViewSpareDetail is built again and passed as
            // SelectedVessel, next to the plain VesselId.
            var item = new UserMenuItem()
            {
                Identifier = this.VesselId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };

            // ParentId takes this wrapper's ID and LfdId selects the form; a null LfdId is passed
            // on unchanged.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandingFormStartView(NavigationContext, new Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter()
            {
                ParentId = this.ID,
                VesselId = this.VesselId,
                SelectedVessel = item,
                LfdId = this.LfdId,
                IsNavigationFromDifferentView = true
            });
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Cleans up the owned serial-number child before dropping it, then releases references and
        /// commands before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned up before its reference is dropped, so that Cleanup still has
            // an instance to run on.
            if (SerialNumberForDocuments != null)
            {
                SerialNumberForDocuments.Cleanup();
                // Cleared through the property, so bound views receive a change notice that the
                // child is gone.
                SerialNumberForDocuments = null;
            }

            // Plain fields are simply set to null; there is no change notice for them.
            SparePartDetail = null;
            OnSelcetionChanged = null;
            _viewSpareDetailCommand = null;
            _navigateLandingFormCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises a notice even when the same instance is assigned again, and it does
        /// not call AddConditionalIsDirty, so replacing the child does not mark this record dirty.
        /// </summary>
        public ODSGasPartSerialNumberDetailViewModel SerialNumberForDocuments
        {
            get { return _serialNumberForDocuments; }
            set
            {
                _serialNumberForDocuments = value;
                RaisePropertyChanged(() => SerialNumberForDocuments);
            }
        }

        /// <summary>
        /// Gives false when there is no Entity, so the serial-number rule is off. The setter raises
        /// only its own notice and does not re-announce SerialNumber.
        /// </summary>
        public bool IsValidateSerialNumber
        {
            get { return Entity != null ? Entity.IsValidateSerialNumber : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateSerialNumber, value))
                    {
                        Entity.IsValidateSerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidateSerialNumber);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other properties, but the getter tests for a null Entity first; with
        /// no Entity it returns false.
        /// </summary>
        public bool IsLocationConditionVisible
        {
            get { return Entity == null ? default(bool) : Entity.IsLocationConditionVisible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLocationConditionVisible, value))
                    {
                        Entity.IsLocationConditionVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLocationConditionVisible);
                }
            }
        }

        /// <summary>
        /// Maps to Entity.UinqueIdentifier, which is separate from the UniqueIdentifier property
        /// above; each reads and writes only its own member.
        /// </summary>
        public string UinqueIdentifier
        {
            get { return Entity == null ? default(string) : Entity.UinqueIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UinqueIdentifier, value))
                    {
                        Entity.UinqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UinqueIdentifier);
                }
            }
        }
    }
}
