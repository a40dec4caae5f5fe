/*
 * Exposes the fields of a voyage summary record as bindable nullable float and decimal properties
 * that read from and write to the Entity held by BaseEntityWrapper. Each property follows the same
 * path: a read returns null while no Entity is attached, and a write is dropped entirely in that
 * case. When an Entity is present, a write that differs from the stored value copies it into the
 * Entity and calls AddConditionalIsDirty, and the change notification is raised afterwards whether
 * or not the value differed. The only state is the shared Entity, so an Entity must be attached
 * before any writes will be kept.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Generated
{
    /// <summary>
    /// The type argument fixes which contract class the inherited Entity holds. The setters assign
    /// straight into that object and this class declares no fields of its own, so any other holder
    /// of the same Entity sees the edits at once.
    /// </summary>
    public class VoyageSummarySeempViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.VoyageSummarySeemp>
    {
        /// <summary>
        /// A worked trace of the setter: with the Entity holding 40.5f, assigning 40.5f makes
        /// object.Equals compare two boxed floats. They match, so the Entity is left as it is and
        /// AddConditionalIsDirty is skipped, yet RaisePropertyChanged still runs. Assigning 41f
        /// writes the value, calls AddConditionalIsDirty, then raises the notification. Assigning
        /// null over null also counts as equal, since object.Equals returns true for two nulls.
        /// </summary>
        public float? SvdEngineLoad { get { return Entity == null ? default(float?) : Entity.SvdEngineLoad; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdEngineLoad, value)) { Entity.SvdEngineLoad = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdEngineLoad); } } }
        /// <summary>
        /// With no Entity, a read gives null rather than zero, so a bound field shows as empty
        /// instead of as 0. A write in that state never reaches RaisePropertyChanged, so listeners
        /// receive no notification either.
        /// </summary>
        public float? SvdHFOConsumption { get { return Entity == null ? default(float?) : Entity.SvdHFOConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdHFOConsumption, value)) { Entity.SvdHFOConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdHFOConsumption); } } }
        /// <summary>
        /// The dirty call sits inside the inequality check while the notification sits outside it.
        /// Re-entering the same number therefore refreshes listeners without marking the wrapper
        /// changed. Moving RaisePropertyChanged inside the check would stop those refreshes, and
        /// moving AddConditionalIsDirty outside it would flag records whose values never changed.
        /// </summary>
        public float? SvdLFOConsumption { get { return Entity == null ? default(float?) : Entity.SvdLFOConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdLFOConsumption, value)) { Entity.SvdLFOConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdLFOConsumption); } } }
        /// <summary>
        /// object.Equals on float? boxes both sides and falls through to Single.Equals, which
        /// treats NaN as equal to NaN. Writing float.NaN over a stored NaN is therefore skipped
        /// like any other unchanged value, whereas the == operator would report the two as
        /// different.
        /// </summary>
        public float? SvdMDOConsumption { get { return Entity == null ? default(float?) : Entity.SvdMDOConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdMDOConsumption, value)) { Entity.SvdMDOConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdMDOConsumption); } } }
        public float? SvdMGOConsumption { get { return Entity == null ? default(float?) : Entity.SvdMGOConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdMGOConsumption, value)) { Entity.SvdMGOConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdMGOConsumption); } } }
        public float? SvdLNGConsumption { get { return Entity == null ? default(float?) : Entity.SvdLNGConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdLNGConsumption, value)) { Entity.SvdLNGConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdLNGConsumption); } } }
        /// <summary>
        /// Decimal properties compare by numeric value, not by scale. With 1.0m stored, writing
        /// 1.00m is judged equal, so the Entity keeps 1.0m and no dirty call is made, though the
        /// notification still fires.
        /// </summary>
        public decimal? MCR { get { return Entity == null ? default(decimal?) : Entity.MCR; } set { if ((Entity != null)) { if (!object.Equals(Entity.MCR, value)) { Entity.MCR = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => MCR); } } }
        public decimal? NCR { get { return Entity == null ? default(decimal?) : Entity.NCR; } set { if ((Entity != null)) { if (!object.Equals(Entity.NCR, value)) { Entity.NCR = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => NCR); } } }
        /// <summary>
        /// The value is assigned to the Entity member without conversion, so each property's float
        /// or decimal type has to match the member it wraps. For example, changing the Entity
        /// member to decimal? without changing this property would fail to compile, because float?
        /// and decimal? have no implicit conversion.
        /// </summary>
        public float? CharterSpeed { get { return Entity == null ? default(float?) : Entity.CharterSpeed; } set { if ((Entity != null)) { if (!object.Equals(Entity.CharterSpeed, value)) { Entity.CharterSpeed = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CharterSpeed); } } }
        public decimal? SvdLNGCargoConsumption { get { return Entity == null ? default(decimal?) : Entity.SvdLNGCargoConsumption; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvdLNGCargoConsumption, value)) { Entity.SvdLNGCargoConsumption = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvdLNGCargoConsumption); } } }
        public decimal? SvsCerificateEEDI { get { return Entity == null ? default(decimal?) : Entity.SvsCerificateEEDI; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsCerificateEEDI, value)) { Entity.SvsCerificateEEDI = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsCerificateEEDI); } } }
        /// <summary>
        /// The lambda refers to the wrapper property rather than to Entity.CO2Emission, so a
        /// compile-time rename of this property carries through to the notification call. Renaming
        /// only the Entity member changes the getter and setter bodies but not this expression.
        /// </summary>
        public decimal? CO2Emission { get { return Entity == null ? default(decimal?) : Entity.CO2Emission; } set { if ((Entity != null)) { if (!object.Equals(Entity.CO2Emission, value)) { Entity.CO2Emission = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CO2Emission); } } }
        public decimal? DesignTargetCO2Emission { get { return Entity == null ? default(decimal?) : Entity.DesignTargetCO2Emission; } set { if ((Entity != null)) { if (!object.Equals(Entity.DesignTargetCO2Emission, value)) { Entity.DesignTargetCO2Emission = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DesignTargetCO2Emission); } } }
        public decimal? DesignTargetEEOI { get { return Entity == null ? default(decimal?) : Entity.DesignTargetEEOI; } set { if ((Entity != null)) { if (!object.Equals(Entity.DesignTargetEEOI, value)) { Entity.DesignTargetEEOI = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DesignTargetEEOI); } } }
        public decimal? EEOIRollingAverage { get { return Entity == null ? default(decimal?) : Entity.EEOIRollingAverage; } set { if ((Entity != null)) { if (!object.Equals(Entity.EEOIRollingAverage, value)) { Entity.EEOIRollingAverage = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => EEOIRollingAverage); } } }
        /// <summary>
        /// Every getter reads Entity on each access rather than caching it, so after the wrapped
        /// object is replaced, reads report the new object's values. The setters here raise
        /// notifications only for their own property, so nothing in this class announces such a
        /// replacement to listeners.
        /// </summary>
        public float? SvsAncHrs { get { return Entity == null ? default(float?) : Entity.SvsAncHrs; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsAncHrs, value)) { Entity.SvsAncHrs = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsAncHrs); } } }
        public float? SvsBoilCons { get { return Entity == null ? default(float?) : Entity.SvsBoilCons; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsBoilCons, value)) { Entity.SvsBoilCons = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsBoilCons); } } }
        public float? SvsCargo { get { return Entity == null ? default(float?) : Entity.SvsCargo; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsCargo, value)) { Entity.SvsCargo = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsCargo); } } }
        public float? SvsDerAeutilise { get { return Entity == null ? default(float?) : Entity.SvsDerAeutilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerAeutilise, value)) { Entity.SvsDerAeutilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerAeutilise); } } }
        public float? SvsDerCo2 { get { return Entity == null ? default(float?) : Entity.SvsDerCo2; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerCo2, value)) { Entity.SvsDerCo2 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerCo2); } } }
        public float? SvsDerCo2Pm { get { return Entity == null ? default(float?) : Entity.SvsDerCo2Pm; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerCo2Pm, value)) { Entity.SvsDerCo2Pm = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerCo2Pm); } } }
        /// <summary>
        /// Null is a valid stored value. Assigning null over 3.2f differs under object.Equals, so
        /// the Entity member is cleared, AddConditionalIsDirty runs, and the notification follows.
        /// No range or sign check is made, so negative or infinite floats are stored as given.
        /// </summary>
        public float? SvsDerEeoi { get { return Entity == null ? default(float?) : Entity.SvsDerEeoi; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerEeoi, value)) { Entity.SvsDerEeoi = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerEeoi); } } }
        public float? SvsDerEl { get { return Entity == null ? default(float?) : Entity.SvsDerEl; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerEl, value)) { Entity.SvsDerEl = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerEl); } } }
        public float? SvsDerMesfoc { get { return Entity == null ? default(float?) : Entity.SvsDerMesfoc; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerMesfoc, value)) { Entity.SvsDerMesfoc = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerMesfoc); } } }
        public float? SvsDerShftUtilise { get { return Entity == null ? default(float?) : Entity.SvsDerShftUtilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerShftUtilise, value)) { Entity.SvsDerShftUtilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerShftUtilise); } } }
        public float? SvsDerSlip { get { return Entity == null ? default(float?) : Entity.SvsDerSlip; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerSlip, value)) { Entity.SvsDerSlip = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerSlip); } } }
        public float? SvsDerSludge { get { return Entity == null ? default(float?) : Entity.SvsDerSludge; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerSludge, value)) { Entity.SvsDerSludge = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerSludge); } } }
        public float? SvsDerTrim { get { return Entity == null ? default(float?) : Entity.SvsDerTrim; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerTrim, value)) { Entity.SvsDerTrim = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerTrim); } } }
        public float? SvsDerTurbUtilise { get { return Entity == null ? default(float?) : Entity.SvsDerTurbUtilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDerTurbUtilise, value)) { Entity.SvsDerTurbUtilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDerTurbUtilise); } } }
        public float? SvsDesAeutilise { get { return Entity == null ? default(float?) : Entity.SvsDesAeutilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesAeutilise, value)) { Entity.SvsDesAeutilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesAeutilise); } } }
        public float? SvsDesCo2 { get { return Entity == null ? default(float?) : Entity.SvsDesCo2; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesCo2, value)) { Entity.SvsDesCo2 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesCo2); } } }
        public float? SvsDesEeoi { get { return Entity == null ? default(float?) : Entity.SvsDesEeoi; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesEeoi, value)) { Entity.SvsDesEeoi = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesEeoi); } } }
        /// <summary>
        /// Unlike most of the float properties around it, this one holds decimal?, so the
        /// inequality test follows decimal value equality. The float-only NaN and boxing cases do
        /// not arise here.
        /// </summary>
        public decimal? SvsDesEl { get { return Entity == null ? default(decimal?) : Entity.SvsDesEl; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesEl, value)) { Entity.SvsDesEl = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesEl); } } }
        public float? SvsDesMesfoc { get { return Entity == null ? default(float?) : Entity.SvsDesMesfoc; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesMesfoc, value)) { Entity.SvsDesMesfoc = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesMesfoc); } } }
        public decimal? SvsDesShftUtilise { get { return Entity == null ? default(decimal?) : Entity.SvsDesShftUtilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesShftUtilise, value)) { Entity.SvsDesShftUtilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesShftUtilise); } } }
        public float? SvsDesSlip { get { return Entity == null ? default(float?) : Entity.SvsDesSlip; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesSlip, value)) { Entity.SvsDesSlip = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesSlip); } } }
        public float? SvsDesTrim { get { return Entity == null ? default(float?) : Entity.SvsDesTrim; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesTrim, value)) { Entity.SvsDesTrim = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesTrim); } } }
        public decimal? SvsDesTurbUtilise { get { return Entity == null ? default(decimal?) : Entity.SvsDesTurbUtilise; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsDesTurbUtilise, value)) { Entity.SvsDesTurbUtilise = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsDesTurbUtilise); } } }
        /// <summary>
        /// Because of the getter's null fallback, a caller reading null cannot tell from this
        /// wrapper alone whether the Entity is absent or the member itself is unset. Code consuming
        /// the value must handle both cases the same way.
        /// </summary>
        public decimal? SvsEmissionAsPerDist { get { return Entity == null ? default(decimal?) : Entity.SvsEmissionAsPerDist; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsEmissionAsPerDist, value)) { Entity.SvsEmissionAsPerDist = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsEmissionAsPerDist); } } }
        public float? SvsShaftHrs { get { return Entity == null ? default(float?) : Entity.SvsShaftHrs; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsShaftHrs, value)) { Entity.SvsShaftHrs = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsShaftHrs); } } }
        public float? SvsSludge { get { return Entity == null ? default(float?) : Entity.SvsSludge; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsSludge, value)) { Entity.SvsSludge = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsSludge); } } }
        public float? SvsSpeed { get { return Entity == null ? default(float?) : Entity.SvsSpeed; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsSpeed, value)) { Entity.SvsSpeed = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsSpeed); } } }
        public decimal? SvsTransportation { get { return Entity == null ? default(decimal?) : Entity.SvsTransportation; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsTransportation, value)) { Entity.SvsTransportation = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsTransportation); } } }
        public float? SvsTurbHrs { get { return Entity == null ? default(float?) : Entity.SvsTurbHrs; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsTurbHrs, value)) { Entity.SvsTurbHrs = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsTurbHrs); } } }
        /// <summary>
        /// The setter keeps the same order as its neighbours: first the Entity guard, then the
        /// equality test, the write and the dirty call, and last the notification. Listeners
        /// reacting to the notification therefore already read the new value through the getter.
        /// </summary>
        public float? SvsVoyHrs { get { return Entity == null ? default(float?) : Entity.SvsVoyHrs; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsVoyHrs, value)) { Entity.SvsVoyHrs = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsVoyHrs); } } }
        public decimal? SvsWndDir { get { return Entity == null ? default(decimal?) : Entity.SvsWndDir; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsWndDir, value)) { Entity.SvsWndDir = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsWndDir); } } }
        /// <summary>
        /// A new Entity member becomes bindable only by adding a property of this same shape. It
        /// needs the null guard on both accessors, the equality check placed before the assignment
        /// and the dirty call, and RaisePropertyChanged kept outside that check so that unchanged
        /// writes still notify.
        /// </summary>
        public decimal? SvsWndFrce { get { return Entity == null ? default(decimal?) : Entity.SvsWndFrce; } set { if ((Entity != null)) { if (!object.Equals(Entity.SvsWndFrce, value)) { Entity.SvsWndFrce = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SvsWndFrce); } } }
    }
}
