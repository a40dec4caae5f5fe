/*
 * Wraps a FuelChangeOverDetail entity so a view can bind to it and save it. Each property reads
 * from and writes to Entity, marks the wrapper dirty only when the stored value really changes,
 * and raises PropertyChanged on every set while an entity is present. On save, ExecuteSave first
 * rebuilds SpaDesc from the six position parts and then passes the entity to the port planning
 * data service. CreateValidations registers rules: the fuel, grade and date rules always, and the
 * sea-position rules only when the entity's ChangeOverType is ChangeOverAtSea at the moment it
 * runs. LatestChangeOverDate is supplied from outside and acts as the lower bound the date rule
 * checks against.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PreArrivalPlanning;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System.Windows.Controls.Primitives;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FuelChangeOverDetailViewModel : BaseEntityWrapper<FuelChangeOverDetail>
    {
        #region Public properties
        #region General
        /// <summary>
        /// Template for every property below. The getter returns null or the type's default when no
        /// entity is attached. The setter does nothing at all without an entity. object.Equals
        /// compares nulls and boxed values without throwing. The dirty flag is added only when the
        /// value actually differs. PropertyChanged is raised even when the same value is set again,
        /// so bound controls still refresh.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : null;
            }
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
            get
            {
                return Entity != null ? Entity.PosId : null;
            }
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
            get
            {
                return Entity != null ? Entity.SpaId : null;
            }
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
        public string PsfId
        {
            get
            {
                return Entity != null ? Entity.PsfId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsfId);
                }
            }
        }
        /// <summary>
        /// Must not be null and must not be earlier than LatestChangeOverDate, according to the
        /// rule in CreateValidations.
        /// </summary>
        public DateTime? ChangeOverDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ChangeOverDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChangeOverDate, value))
                    {
                        Entity.ChangeOverDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChangeOverDate);
                }
            }
        }
        /// <summary>
        /// Whole degrees of latitude, checked for 0..90 only for at-sea change-overs. It is one of
        /// the six parts that UpdatedPosDesc needs before it builds SpaDesc.
        /// </summary>
        public decimal? SpaNewLat1
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.SpaNewLat1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaNewLat1, value))
                    {
                        Entity.SpaNewLat1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaNewLat1);
                }
            }
        }
        /// <summary>
        /// Whole degrees of longitude, checked for 0..180 only for at-sea change-overs. It is
        /// rounded to a whole number when it is formatted into SpaDesc.
        /// </summary>
        public decimal? SpaNewLong1
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.SpaNewLong1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaNewLong1, value))
                    {
                        Entity.SpaNewLong1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaNewLong1);
                }
            }
        }
        /// <summary>
        /// Minutes of latitude, allowed from 0 to 59.99 for at-sea change-overs. It is written with
        /// two decimals in SpaDesc.
        /// </summary>
        public decimal? SpaNewLat2
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.SpaNewLat2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaNewLat2, value))
                    {
                        Entity.SpaNewLat2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaNewLat2);
                }
            }
        }
        /// <summary>
        /// Minutes of longitude, with the same 0 to 59.99 range and two-decimal formatting as the
        /// latitude minutes.
        /// </summary>
        public decimal? SpaNewLong2
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.SpaNewLong2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaNewLong2, value))
                    {
                        Entity.SpaNewLong2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaNewLong2);
                }
            }
        }
        /// <summary>
        /// Free text placed after the latitude minutes in SpaDesc. If it is blank or whitespace,
        /// SpaDesc is cleared on save.
        /// </summary>
        public string SpaLat3
        {
            get
            {
                return Entity != null ? Entity.SpaLat3 : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaLat3, value))
                    {
                        Entity.SpaLat3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaLat3);
                }
            }
        }
        /// <summary>
        /// Free text placed after the longitude minutes in SpaDesc. If it is blank or whitespace,
        /// SpaDesc is cleared on save, just as for SpaLat3.
        /// </summary>
        public string SpaLong3
        {
            get
            {
                return Entity != null ? Entity.SpaLong3 : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaLong3, value))
                    {
                        Entity.SpaLong3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaLong3);
                }
            }
        }

        public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        /// <summary>
        /// Required by a validation rule regardless of change-over type. Whitespace-only text
        /// counts as blank.
        /// </summary>
        public string HighSulphurFuelType
        {
            get
            {
                return Entity != null ? Entity.HighSulphurFuelType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HighSulphurFuelType, value))
                    {
                        Entity.HighSulphurFuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HighSulphurFuelType);
                }
            }
        }
        public string LowSulphurFuelType
        {
            get
            {
                return Entity != null ? Entity.LowSulphurFuelType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LowSulphurFuelType, value))
                    {
                        Entity.LowSulphurFuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LowSulphurFuelType);
                }
            }
        }
        public string HighSulphurGradeType
        {
            get
            {
                return Entity != null ? Entity.HighSulphurGradeType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HighSulphurGradeType, value))
                    {
                        Entity.HighSulphurGradeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HighSulphurGradeType);
                }
            }
        }
        public string LowSulphurGradeType
        {
            get
            {
                return Entity != null ? Entity.LowSulphurGradeType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LowSulphurGradeType, value))
                    {
                        Entity.LowSulphurGradeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LowSulphurGradeType);
                }
            }
        }
        /// <summary>
        /// Returns false when no entity is attached, because that is default(bool).
        /// </summary>
        public bool IsOnAnchorage
        {
            get
            {
                return Entity != null ? Entity.IsOnAnchorage : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnAnchorage, value))
                    {
                        Entity.IsOnAnchorage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOnAnchorage);
                }
            }
        }
        public string PortCallLocationId
        {
            get
            {
                return Entity != null ? Entity.PortCallLocationId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortCallLocationId, value))
                    {
                        Entity.PortCallLocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortCallLocationId);
                }
            }
        }
        public string PortCallLocation
        {
            get
            {
                return Entity != null ? Entity.PortCallLocation : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortCallLocation, value))
                    {
                        Entity.PortCallLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortCallLocation);
                }
            }
        }
        /// <summary>
        /// Decides whether the position validations are registered. The value is read once, when
        /// CreateValidations runs, so changing it later does not add or remove those rules.
        /// </summary>
        public FuelChangeOverType ChangeOverType
        {
            get
            {
                return Entity != null ? Entity.ChangeOverType : default(FuelChangeOverType);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChangeOverType, value))
                    {
                        Entity.ChangeOverType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChangeOverType);
                }
            }
        }
        public string PpfId
        {
            get
            {
                return Entity != null ? Entity.PpfId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PpfId);
                }
            }
        }
        public string HighTankId
        {
            get
            {
                return Entity != null ? Entity.HighTankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HighTankId, value))
                    {
                        Entity.HighTankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HighTankId);
                }
            }
        }
        public string LowTankId
        {
            get
            {
                return Entity != null ? Entity.LowTankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LowTankId, value))
                    {
                        Entity.LowTankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LowTankId);
                }
            }
        }
        public string PlaId
        {
            get
            {
                return Entity != null ? Entity.PlaId : null;
            }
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
        /// <summary>
        /// Overwritten by UpdatedPosDesc on every save, so anything typed here directly is
        /// replaced. It becomes null unless all six position parts are filled.
        /// </summary>
        public string SpaDesc
        {
            get
            {
                return Entity != null ? Entity.SpaDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaDesc, value))
                    {
                        Entity.SpaDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SpaDesc);
                }
            }
        }
        #endregion

        #endregion

        #region Private fields
        /// <summary>
        /// Starts as DateTime.MinValue. Until a caller sets it, the lower-bound check on
        /// ChangeOverDate lets every date pass.
        /// </summary>
        private DateTime _latestChangeOverDate;
        #endregion
      

        #region Overridden methods

        /// <summary>
        /// Recomputes SpaDesc on the entity passed in, before the service call, so the stored
        /// record carries a description that matches its position parts. The cancellation token is
        /// handed through unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<FuelChangeOverDetail>> ExecuteSave(FuelChangeOverDetail entity, CancellationToken token)
        {
            UpdatedPosDesc(entity);
            return await VMService.DataService.PortPlanningService.SaveFuelChangeOverDetail(entity, token);
        }
        /// <summary>
        /// Mutates the given entity in place and returns nothing. A null entity is ignored. If any
        /// of the six position parts is missing or blank, SpaDesc is set to null, so a partial
        /// position never leaves a stale description behind. Example: lat 51, 30.5, "N" and long 3,
        /// 7.25, "W" give "51°, 30.50' N 3°, 7.25' W".
        /// </summary>
        public void UpdatedPosDesc(FuelChangeOverDetail entity)
        {
            if (entity != null && entity.SpaNewLat1.HasValue && entity.SpaNewLat2.HasValue &&
                !string.IsNullOrWhiteSpace(entity.SpaLat3) && entity.SpaNewLong1.HasValue &&
                entity.SpaNewLong2.HasValue && !string.IsNullOrWhiteSpace(entity.SpaLong3))
            {
                // Degrees, minutes and direction for latitude are formatted on their own and then
                // joined with one space to the longitude part.
                var lat = GetFormattedPosition(entity.SpaNewLat1.Value, entity.SpaNewLat2.Value, entity.SpaLat3);
                var lan = GetFormattedPosition(entity.SpaNewLong1.Value, entity.SpaNewLong2.Value, entity.SpaLong3);
                entity.SpaDesc = $"{lat} {lan}";
            }
            else if(entity!=null)
            {
                // Reached only when the entity exists but the position is incomplete. This clears
                // any description left over from an earlier save.
                entity.SpaDesc = null;
            }
        }

        /// <summary>
        /// "N0" rounds the degrees to a whole number, so 51.6 becomes "52". "N2" keeps two decimals
        /// of minutes. Both use the current culture for group and decimal separators, so 30.5 may
        /// appear as "30,50" in some cultures.
        /// </summary>
        private static string GetFormattedPosition(decimal degree, decimal minutes, string direction)
        {
            return $"{degree.ToString("N0")}°, {minutes.ToString("N2")}' {direction}";
        }
        #endregion
      
        #region Methods
        /// <summary>
        /// Reads Entity.ChangeOverType directly, so an entity must already be attached when this
        /// runs. Rules for the fuel and grade types and the date are always added. Position rules
        /// are added only for at-sea change-overs. The five general rules return string.Empty when
        /// valid, while the position rules return null.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.HighSulphurFuelType,
                () => string.IsNullOrWhiteSpace(HighSulphurFuelType) ? "Fuel type cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.LowSulphurFuelType,
                () => string.IsNullOrWhiteSpace(LowSulphurFuelType) ? "Fuel type cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.HighSulphurGradeType,
                   () => string.IsNullOrWhiteSpace(HighSulphurGradeType) ? "Grade type cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.LowSulphurGradeType,
                   () => string.IsNullOrWhiteSpace(LowSulphurGradeType) ? "Grade type cannot be blank." : string.Empty);

            // A null date gives the blank message. Otherwise the date is compared with
            // LatestChangeOverDate as it is at the moment the rule is evaluated. Example: with
            // LatestChangeOverDate at noon, a value of 11:00 on the same day fails, and noon
            // itself passes.
            AddPropertyValidation(() => this.ChangeOverDate,
                () => ChangeOverDate == null ? "Date cannot be blank." :
                (ChangeOverDate < LatestChangeOverDate ? $"Date cannot be smaller than {LatestChangeOverDate}" : string.Empty));
            if (Entity.ChangeOverType == FuelChangeOverType.ChangeOverAtSea)
            {
                // Latitude degrees are limited to 0..90 inclusive, so negative values are
                // rejected, and both 0 and 90 are accepted.
                AddPropertyValidation(() => this.SpaNewLat1,
                   () => SpaNewLat1 == null ? "Degrees cannot be blank." :
                   (SpaNewLat1 < 0 || SpaNewLat1 > 90 ? "Degrees should be between 0 to 90." : null));

                // Minutes above 59.99 are rejected, so 60 fails and 59.99 passes. The same bound
                // applies to longitude minutes below.
                AddPropertyValidation(() => this.SpaNewLat2,
                   () => SpaNewLat2 == null ? "Minutes cannot be blank." :
                   (SpaNewLat2 < 0 || SpaNewLat2 > 59.99m ? "Minutes should be between 0 to 59.99." : null));

                AddPropertyValidation(() => this.SpaLat3, () => string.IsNullOrWhiteSpace(SpaLat3) ? "Relation to equator cannot be blank." : null);


                // Longitude degrees are limited to 0..180 inclusive, so both 0 and 180 are
                // accepted.
                AddPropertyValidation(() => this.SpaNewLong1,
                   () => SpaNewLong1 == null ? "Degrees cannot be blank." :
                   (SpaNewLong1 < 0 || SpaNewLong1 > 180 ? "Degrees should be between 0 to 180." : null));

                AddPropertyValidation(() => this.SpaNewLong2,
                   () => SpaNewLong2 == null ? "Minutes cannot be blank." :
                   (SpaNewLong2 < 0 || SpaNewLong2 > 59.99m ? "Minutes should be between 0 to 59.99." : null));

                // Uses the same message text as the latitude direction rule, even though it checks
                // SpaLong3.
                AddPropertyValidation(() => this.SpaLong3, () => string.IsNullOrWhiteSpace(SpaLong3) ? "Relation to equator cannot be blank." : null);
            }
        }

        #endregion

        /// <summary>
        /// Lower bound for ChangeOverDate validation, set by the caller. The setter always
        /// notifies, even for an unchanged value. It raises the notification only for this
        /// property, not for ChangeOverDate.
        /// </summary>
        public DateTime LatestChangeOverDate
        {
            get { return _latestChangeOverDate; }
            set
            {
                _latestChangeOverDate = value;
                RaisePropertyChanged(() => LatestChangeOverDate);
            }
        }
    }
}
