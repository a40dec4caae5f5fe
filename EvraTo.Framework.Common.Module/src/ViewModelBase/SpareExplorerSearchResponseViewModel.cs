/*
 * Wraps one row of a spare-part search result so a grid can bind to it and open the spares editor
 * for that row. Every listed property passes straight through to the wrapped Entity with the same
 * null-entity and dirty-marking rules, and the nullable stock figures keep null as a distinct
 * value. ViewSpareCommand ties the row to navigation. Its can-execute test reads a permission from
 * the module service. Its action builds a vessel menu item from the row's vessel fields and hands
 * it, together with VivId and ComponentId, to the planned-maintenance navigation service.
 * SelectionChanged is a plain delegate raised through RaiseSelectionChanged.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SpareExplorerSearchResponseViewModel : BaseEntityWrapper<SpareExplorerSearchResponse>
    {
        #region public method

        /// <summary>
        /// When no Entity is wrapped, the getter gives null and the setter neither stores nor
        /// notifies. Otherwise an unequal value is written and marks the wrapper dirty, and
        /// PropertyChanged is raised even for an equal value. VesselId later becomes the Identifier
        /// of the vessel menu item built in ViewSpares.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Becomes the DisplayText of the vessel menu item in ViewSpares; a null name is passed
        /// through unchanged.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Passed to the spares navigation call in ViewSpares, read through this property at the
        /// moment the command runs.
        /// </summary>
        public string VivId
        {
            get
            {
                return Entity?.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }

        public string VivName
        {
            get
            {
                return Entity?.VivName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivName, value))
                    {
                        Entity.VivName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivName);
                }
            }
        }

        public string PartId
        {
            get
            {
                return Entity?.PartId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartId);
                }
            }
        }

        /// <summary>
        /// This flag and the three below read false when no Entity is wrapped, so an absent row
        /// cannot be told apart from a row whose flag is false.
        /// </summary>
        public bool IsConsumable
        {
            get
            {
                return Entity?.IsConsumable ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed bools and object.Equals compares their values, so
                    // writing true over true only refreshes bindings.
                    if (!object.Equals(Entity.IsConsumable, value))
                    {
                        Entity.IsConsumable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsConsumable);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                return Entity?.IsCritical ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        public bool IsDangerousGoods
        {
            get
            {
                return Entity?.IsDangerousGoods ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }

        public bool IsCertificateRequired
        {
            get
            {
                return Entity?.IsCertificateRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCertificateRequired);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get
            {
                return Entity?.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return Entity?.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity?.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }

        public string MeasurementUnit
        {
            get
            {
                return Entity?.MeasurementUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// Nullable: null is returned both when no Entity is wrapped and when the stock figure is
        /// unset. Setting null over null counts as equal, because object.Equals(null, null) is
        /// true, so no dirty mark is added; setting 3 over null does add one.
        /// </summary>
        public int? OperationalMinimumStock
        {
            get
            {
                return Entity?.OperationalMinimumStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationalMinimumStock);
                }
            }
        }

        /// <summary>
        /// Same nullable rules as OperationalMinimumStock, kept as a separate field on the Entity.
        /// </summary>
        public int? TechnicalMinimumStock
        {
            get
            {
                return Entity?.TechnicalMinimumStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalMinimumStock);
                }
            }
        }

        /// <summary>
        /// Passed to the spares navigation in ViewSpares alongside VivId.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// Unlike the stock figures, this is a plain int, so it reads 0 with no Entity wrapped.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return Entity?.TotalRecords ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalRecords);
                }
            }
        }
        #endregion

        /// <summary>
        /// This is a public delegate field, not an event. Assigning it replaces any previous
        /// handler, and RaiseSelectionChanged calls it only when one is set.
        /// </summary>
        public System.Action SelectionChanged;

        private bool _isSelected;

        /// <summary>
        /// Built lazily by ViewSpareCommand on first access and reused for every later access.
        /// </summary>
        private RelayCommand _viewSpareCommand = null;

        #region Commands

        public RelayCommand ViewSpareCommand
        {
            get
            {
                // The RelayCommand pairs ViewSpares with CanViewSpares, so the command reports it
                // cannot execute whenever the permission check returns false.
                return _viewSpareCommand ?? (_viewSpareCommand = new RelayCommand(ViewSpares, CanViewSpares));
            }
        }

        #endregion



        /// <summary>
        /// Invokes the single stored SelectionChanged handler; with none assigned, this does
        /// nothing.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }
        /// <summary>
        /// Runs a new lookup every time the command's CanExecute is evaluated. It returns the
        /// Permission flag of the security key that the module service returns for the
        /// "MarineMaintenance" module and a fixed key identifier.
        /// </summary>
        private bool CanViewSpares()
        {
            return VMService.ModuleService.GetSecurityKey("MarineMaintenance", "937C2709-0C5A-4BE5-8447-AAC57E251BD5").Permission;
        }

        /// <summary>
        /// Reads VesselId, VesselName, VivId and ComponentId through the wrapper properties, so
        /// with no Entity wrapped every value sent to navigation is null.
        /// </summary>
        private void ViewSpares()
        {
            // The row's vessel id and name become the Identifier and DisplayText of a UserMenuItem
            // typed as Vessel, which is the form the navigation call takes for its vessel
            // argument.
            UserMenuItem vessel = new UserMenuItem
            {
                Identifier = this.VesselId,
                DisplayText = this.VesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };


            // Hands the current NavigationContext, the vessel item, VivId and ComponentId to the
            // planned-maintenance AddOrEditSpares navigation; the remaining two arguments are
            // passed as constants.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, vessel, VivId, ComponentId, null, true);

        }
    }
}
