using System;

using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
 /// A view model wrapper over <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail"/> entity.
    /// </summary>    
    public partial class VesselEngineDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail>
    {
        #region Dynamic Properties
        /// <summary>
        /// Defines the Dynamic property VesselParticularId
        /// </summary>
        public string VesselParticularId { get { return this.Entity != null ? this.Entity.VesselParticularId : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.VesselParticularId, value)){ this.Entity.VesselParticularId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => VesselParticularId); } } }
        /// <summary>
        /// Defines the Dynamic property VesselParticularName
        /// </summary>
        public string VesselParticularName { get { return this.Entity != null ? this.Entity.VesselParticularName : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.VesselParticularName, value)){ this.Entity.VesselParticularName = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => VesselParticularName); } } }
        /// <summary>
        /// Defines the Dynamic property Location
        /// </summary>
        public string Location { get { return this.Entity != null ? this.Entity.Location : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.Location, value)){ this.Entity.Location = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Location); } } }
        /// <summary>
        /// Defines the Dynamic property Type
        /// </summary>
        public string Type { get { return this.Entity != null ? this.Entity.Type : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.Type, value)){ this.Entity.Type = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Type); } } }
        /// <summary>
        /// Defines the Dynamic property Maker
        /// </summary>
        public string Maker { get { return this.Entity != null ? this.Entity.Maker : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.Maker, value)){ this.Entity.Maker = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Maker); } } }
        /// <summary>
        /// Defines the Dynamic property NumberOfCylinders
        /// </summary>
        public string NumberOfCylinders { get { return this.Entity != null ? this.Entity.NumberOfCylinders : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.NumberOfCylinders, value)){ this.Entity.NumberOfCylinders = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NumberOfCylinders); } } }
        /// <summary>
        /// Defines the Dynamic property StrokeLength
        /// </summary>
        public string StrokeLength { get { return this.Entity != null ? this.Entity.StrokeLength : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.StrokeLength, value)){ this.Entity.StrokeLength = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => StrokeLength); } } }
        /// <summary>
        /// Defines the Dynamic property MCR
        /// </summary>
        public string MCR { get { return this.Entity != null ? this.Entity.MCR : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.MCR, value)){ this.Entity.MCR = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => MCR); } } }
        /// <summary>
        /// Defines the Dynamic property MCRevolutionsPerMin
        /// </summary>
        public string MCRevolutionsPerMin { get { return this.Entity != null ? this.Entity.MCRevolutionsPerMin : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.MCRevolutionsPerMin, value)){ this.Entity.MCRevolutionsPerMin = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => MCRevolutionsPerMin); } } }
        /// <summary>
        /// Defines the Dynamic property NCR
        /// </summary>
        public string NCR { get { return this.Entity != null ? this.Entity.NCR : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.NCR, value)){ this.Entity.NCR = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NCR); } } }
        /// <summary>
        /// Defines the Dynamic property NCRRevolutionsPerMin
        /// </summary>
        public string NCRRevolutionsPerMin { get { return this.Entity != null ? this.Entity.NCRRevolutionsPerMin : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.NCRRevolutionsPerMin, value)){ this.Entity.NCRRevolutionsPerMin = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NCRRevolutionsPerMin); } } }
        /// <summary>
        /// Defines the Dynamic property NumberOfTurbochargers
        /// </summary>
        public string NumberOfTurbochargers { get { return this.Entity != null ? this.Entity.NumberOfTurbochargers : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.NumberOfTurbochargers, value)){ this.Entity.NumberOfTurbochargers = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NumberOfTurbochargers); } } }
        /// <summary>
        /// Defines the Dynamic property NumberOfAirCoolers
        /// </summary>
        public string NumberOfAirCoolers { get { return this.Entity != null ? this.Entity.NumberOfAirCoolers : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.NumberOfAirCoolers, value)){ this.Entity.NumberOfAirCoolers = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => NumberOfAirCoolers); } } }
        /// <summary>
        /// Defines the Dynamic property ParticularSpecificId
        /// </summary>
        public string ParticularSpecificId { get { return this.Entity != null ? this.Entity.ParticularSpecificId : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.ParticularSpecificId, value)){ this.Entity.ParticularSpecificId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ParticularSpecificId); } } }
        /// <summary>
        /// Defines the Dynamic property ParticularSpecificValue
        /// </summary>
        public string ParticularSpecificValue { get { return this.Entity != null ? this.Entity.ParticularSpecificValue : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.ParticularSpecificValue, value)){ this.Entity.ParticularSpecificValue = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ParticularSpecificValue); } } }
        /// <summary>
        /// Defines the Dynamic property ParticularSerialNumber
        /// </summary>
        public string ParticularSerialNumber { get { return this.Entity != null ? this.Entity.ParticularSerialNumber : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.ParticularSerialNumber, value)){ this.Entity.ParticularSerialNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ParticularSerialNumber); } } }
        /// <summary>
        /// Defines the Dynamic property Bore
        /// </summary>
        public string Bore { get { return this.Entity != null ? this.Entity.Bore : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.Bore, value)){ this.Entity.Bore = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Bore); } } }
        /// <summary>
        /// Defines the Dynamic property GeneratorRPM
        /// </summary>
        public string GeneratorRPM { get { return this.Entity != null ? this.Entity.GeneratorRPM : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.GeneratorRPM, value)){ this.Entity.GeneratorRPM = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => GeneratorRPM); } } }
        /// <summary>
        /// Defines the Dynamic property GeneratorVoltage
        /// </summary>
        public string GeneratorVoltage { get { return this.Entity != null ? this.Entity.GeneratorVoltage : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.GeneratorVoltage, value)){ this.Entity.GeneratorVoltage = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => GeneratorVoltage); } } }
        /// <summary>
        /// Defines the Dynamic property GeneratorFrequency
        /// </summary>
        public string GeneratorFrequency { get { return this.Entity != null ? this.Entity.GeneratorFrequency : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.GeneratorFrequency, value)){ this.Entity.GeneratorFrequency = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => GeneratorFrequency); } } }
        /// <summary>
        /// Defines the Dynamic property GeneratorRatedPowerOfAlternator
        /// </summary>
        public string GeneratorRatedPowerOfAlternator { get { return this.Entity != null ? this.Entity.GeneratorRatedPowerOfAlternator : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.GeneratorRatedPowerOfAlternator, value)){ this.Entity.GeneratorRatedPowerOfAlternator = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => GeneratorRatedPowerOfAlternator); } } }
        /// <summary>
        /// Defines the Dynamic property ComponentRunTimeId
        /// </summary>
        public string ComponentRunTimeId { get { return this.Entity != null ? this.Entity.ComponentRunTimeId : null; } set { if(this.Entity!=null){if(!object.Equals(this.Entity.ComponentRunTimeId, value)){ this.Entity.ComponentRunTimeId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ComponentRunTimeId); } } }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEngineDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The {EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail} entity</param>
        /// <param name="context">The navigation context</param>
        public VesselEngineDetailViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEngineDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The {EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail} entity</param>
        /// <param name="context">The navigation context</param>
        /// <param name="isStartMarkingDirty">Indicates whether to start marking the view model dirty as it is being constructed</param>
        public VesselEngineDetailViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail entity, INavigationContext context, bool isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEngineDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context</param>
        public VesselEngineDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEngineDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context</param>
        /// <param name="isStartMarkingDirty">Indicates whether to start marking the view model dirty as it is being constructed</param>
        public VesselEngineDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base (new EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEngineDetailViewModel"/> class.
        /// </summary>
        public VesselEngineDetailViewModel()
        {
            // hack due to XamlParser bug.
        }
        #endregion
    }
}
