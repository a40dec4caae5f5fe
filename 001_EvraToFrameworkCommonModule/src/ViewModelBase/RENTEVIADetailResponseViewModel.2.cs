using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIADetailResponse. Each record property reads and writes straight through Entity,
    /// while the status colour, change-over visibility and selected vessel live only on this view
    /// model.
    /// </summary>
    public class RENTEVIADetailResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse>
    {
        private DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;
        public string RENTEVIADetailId
        {
            get
            {
                return Entity?.RENTEVIADetailId;
            }
            set
            {
                // With no Entity, the value is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // Only a real change writes to the record and marks it unsaved. Assigning the
                    // same value again leaves the dirty state alone.
                    if (!object.Equals(Entity.RENTEVIADetailId, value))
                    {
                        Entity.RENTEVIADetailId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as Entity exists.
                    RaisePropertyChanged(() => RENTEVIADetailId);
                }
            }
        }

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
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public DateTime EntryDate
        {
            get
            {
                // With no Entity this returns default(DateTime), which is DateTime.MinValue,
                // because the property is not nullable.
                return Entity?.EntryDate ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntryDate, value))
                    {
                        Entity.EntryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntryDate);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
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

        public string CharterNumber
        {
            get
            {
                return Entity?.CharterNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterNumber);
                }
            }
        }

        public string ShipVoyageNumber
        {
            get
            {
                return Entity?.ShipVoyageNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipVoyageNumber, value))
                    {
                        Entity.ShipVoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipVoyageNumber);
                }
            }
        }

        public decimal? Hours
        {
            get
            {
                // Null both when Entity is null and when the record holds no hours.
                return Entity?.Hours;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed decimals ignores scale. For example, 2.5 and 2.50
                    // compare equal, so replacing one with the other neither writes to the record
                    // nor marks it dirty.
                    if (!object.Equals(Entity.Hours, value))
                    {
                        Entity.Hours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hours);
                }
            }
        }

        public string CharterName
        {
            get
            {
                return Entity?.CharterName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterName, value))
                    {
                        Entity.CharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterName);
                }
            }
        }

        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public bool? IsFromChangeOverHour
        {
            get
            {
                return Entity?.IsFromChangeOverHour;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFromChangeOverHour, value))
                    {
                        Entity.IsFromChangeOverHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromChangeOverHour);
                }
            }
        }

        public string CurrentStageId
        {
            get
            {
                return Entity?.CurrentStageId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageId, value))
                    {
                        Entity.CurrentStageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageId);
                }
            }
        }

        public string RenteviaRegionId
        {
            get
            {
                return Entity?.RenteviaRegionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RenteviaRegionId, value))
                    {
                        Entity.RenteviaRegionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaRegionId);
                }
            }
        }

        public string RenteviaRegionName
        {
            get
            {
                return Entity?.RenteviaRegionName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RenteviaRegionName, value))
                    {
                        Entity.RenteviaRegionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaRegionName);
                }
            }
        }

        public DateTime? CurrentStageStartDate
        {
            get
            {
                return Entity?.CurrentStageStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageStartDate, value))
                    {
                        Entity.CurrentStageStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageStartDate);
                }
            }
        }

        public DateTime? CurrentStageEndDate
        {
            get
            {
                return Entity?.CurrentStageEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageEndDate, value))
                    {
                        Entity.CurrentStageEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageEndDate);
                }
            }
        }

        public decimal? CurrentStageFromTankQuantity
        {
            get
            {
                return Entity?.CurrentStageFromTankQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageFromTankQuantity, value))
                    {
                        Entity.CurrentStageFromTankQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageFromTankQuantity);
                }
            }
        }

        public decimal? CurrentStageToTankQuantity
        {
            get
            {
                return Entity?.CurrentStageToTankQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageToTankQuantity, value))
                    {
                        Entity.CurrentStageToTankQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageToTankQuantity);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Reads as false when Entity is null.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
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
        /// Not part of the record: changing it never marks the entity unsaved. Set raises
        /// PropertyChanged only when the new value differs.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _SECAStatusColor;
        public KPI SECAStatusColor { get => _SECAStatusColor; set => Set(() => SECAStatusColor, ref _SECAStatusColor, value); }

        private bool _isChangeOverVisible;
        /// <summary>
        /// Kept on this view model rather than on Entity, so toggling it leaves the record's dirty
        /// state alone.
        /// </summary>
        public bool IsChangeOverVisible { get => _isChangeOverVisible; set => Set(() => IsChangeOverVisible, ref _isChangeOverVisible, value); }

        /// <summary>
        /// Not written to the record. Changing the selection does not mark the entity unsaved.
        /// </summary>
        public DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get => _selectedVessel; set => Set(() => SelectedVessel, ref _selectedVessel, value); }

        /// <summary>
        /// Shorthand for the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse entity, Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
        }

        public RENTEVIADetailResponseViewModel(Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse entity, Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public RENTEVIADetailResponseViewModel(Framework.Common.Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created RENTEVIADetailResponse and passes true as the third base argument,
        /// where the overload that takes an entity passes false.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so SECAStatusColor keeps its field default
        /// instead of being worked out from a record.
        /// </summary>
        public RENTEVIADetailResponseViewModel()
        {
        }

        /// <summary>
        /// Works out SECAStatusColor once, from StatusDescription. Later changes to Status or
        /// StatusDescription through the setters do not run this again, so the colour keeps the
        /// value it had at construction.
        /// </summary>
        private void OnInitialised()
        {
            // Stays in place for any description not listed below, including null.
            this.SECAStatusColor = KPI.NoColour;
            // Compares against the enum's description text with ordinal, case-sensitive string
            // equality. A null or unmatched description falls through every branch.
            if (this.StatusDescription == EnumsHelper.GetDescription(RENTEVIAStatus.Pending))
            {
                this.SECAStatusColor = KPI.Red;
            }
            else if (this.StatusDescription == EnumsHelper.GetDescription(RENTEVIAStatus.OnGoing))
            {
                // OnGoing shares Red with Pending, so the colour alone cannot tell these two
                // stages apart.
                this.SECAStatusColor = KPI.Red;
            }
            else if (this.StatusDescription == EnumsHelper.GetDescription(RENTEVIAStatus.Completed))
            {
                // Completed ends with the same NoColour as the default set above.
                this.SECAStatusColor = KPI.NoColour;
            }
            else if (this.StatusDescription == EnumsHelper.GetDescription(RENTEVIAStatus.Cancelled))
            {
                // Cancelled is the only status that maps to Yellow.
                this.SECAStatusColor = KPI.Yellow;
            }
        }
    }
}
