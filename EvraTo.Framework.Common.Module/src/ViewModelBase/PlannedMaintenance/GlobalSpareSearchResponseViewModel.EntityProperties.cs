/*
 * Presents one spare search result to a grid as bindable properties that read and write straight
 * through to Entity, with no state of their own. Each setter calls its own private Changing hook
 * and compares the possibly rewritten value with object.Equals. Only when the values differ does
 * it write Entity, mark the model dirty and call its Changed hook. All the hooks are empty, so as
 * written every value is stored exactly as given. The constructors that take an entity run
 * OnInitialised after the base constructor, the fresh-entity path runs OnCreated first, and the
 * parameterless constructor runs neither.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using Telerik.Windows.Controls;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
	/// <summary>
	/// Wraps one spare search result. Every getter falls back to null, false or 0 while Entity is
	/// null, and every setter does nothing then.
	/// </summary>
	public partial class GlobalSpareSearchResponseViewModel : BaseEntityWrapper<GlobalSpareSearchResponse>
	{
        #region Property Values
        /// <summary>
        /// All setters here follow one order. The Changing hook may replace the incoming value by
        /// ref before the comparison. Dirty marking and the Changed hook run only when the stored
        /// value really differs. PropertyChanged is raised even when nothing changed, so a binding
        /// re-reads the stored value after the hook has had its say.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // Strings compare by ordinal value, so null over null is no change, but "v1"
                    // over "V1" is one, since case counts.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Dirty marking sits between the write and the Changed hook, so the hook
                        // already sees both the new value in Entity and the dirty mark.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }        
        /// <summary>
        /// Stored independently of VesselId, so setting one never updates the other.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    // A Changing hook that trimmed the name would do so before this check, so " A"
                    // and "A" would then compare equal and nothing would be marked dirty.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }        
        /// <summary>
        /// ViewSpares and ViewComponent read this id, so changing it changes which component those
        /// commands open.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        // Changing the id does not touch ComponentName, because the two are set
                        // separately.
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }        
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }        
        /// <summary>
        /// ViewSpares passes this id to the spares screen along with ComponentId.
        /// </summary>
        public string VivId
        {
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                // With no entity the value is discarded, so a VivId set before the entity exists
                // is lost rather than kept for later.
                if (Entity != null)
                {
                    OnVivIdChanging(ref value);
                    if (!object.Equals(Entity.VivId, value))
                    {
                        // Only VivId is written, and VesselInventoryName is left as it was.
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }        
        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselInventoryNameChanging(ref value);
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                        OnVesselInventoryNameChanged();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }        
        public string MakerReferenceNumber
        {
            // The number is kept as text, so " 12" and "12" differ, and a new value with different
            // padding counts as a change.
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnMakerReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnMakerReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }        
        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
            set
            {
                if (Entity != null)
                {
                    OnDrawingPositionChanging(ref value);
                    // Comparison is exact, so an empty string replacing null counts as a change
                    // and marks the model dirty.
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                        OnDrawingPositionChanged();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }        
		public string MeasurementUnit
        {
            // The unit is a plain string beside RemainingOnBoard, and nothing here converts or
            // checks it.
            get { return Entity != null ? Entity.MeasurementUnit : null; }
            set
            {
                if (Entity != null)
                {
                    OnMeasurementUnitChanging(ref value);
                    // Setting "kg" over "KG" is a change, since the comparison is case-sensitive.
                    if (!object.Equals(Entity.MeasurementUnit, value))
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
        /// Reads false both when Entity is null and when the part is not flagged, so the two cases
        /// look the same to a binding.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : false; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison even for a bool, so a hook that flipped the value
                    // would turn a set of true into a stored false.
                    OnIsCriticalChanging(ref value);
                    // The two bools are boxed and compared by value, so setting the current flag
                    // again skips the dirty mark and the Changed hook.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }    
        public string PartTypeId
        {
            // PartTypeId and PartTypeName are separate fields, and setting the id leaves the name
            // unchanged.
            get { return Entity != null ? Entity.PartTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPartTypeIdChanging(ref value);
                    if (!object.Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        // Runs only on a real change, after Entity.PartTypeId already holds the
                        // new id.
                        AddConditionalIsDirty();
                        OnPartTypeIdChanged();
                    }
                    RaisePropertyChanged(() => PartTypeId);
                }
            }
        }     
        public string PartTypeName
        {
            // Reads whatever name Entity holds, even if it no longer matches PartTypeId after the
            // id alone was changed.
            get { return Entity != null ? Entity.PartTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    OnPartTypeNameChanging(ref value);
                    if (!object.Equals(Entity.PartTypeName, value))
                    {
                        Entity.PartTypeName = value;
                        AddConditionalIsDirty();
                        OnPartTypeNameChanged();
                    }
                    RaisePropertyChanged(() => PartTypeName);
                }
            }
        }
        /// <summary>
        /// Backed by Entity.Rob, not by a field of the same name. It reads 0 both when Entity is
        /// null and when the stored count is 0.
        /// </summary>
        public int RemainingOnBoard
        {
            get { return Entity != null ? Entity.Rob : 0; }
            set
            {
                if (Entity != null)
                {
                    // The hook takes an int by ref, matching the property type, so unlike the
                    // string properties there is no null case to handle.
                    OnRemainingOnBoardChanging(ref value);
                    // Both ints are boxed for object.Equals. Equal values compare true, so setting
                    // the same count is not a change.
                    if (!object.Equals(Entity.Rob, value))
                    {
                        // The value goes to Entity.Rob, while PropertyChanged below names
                        // RemainingOnBoard, the property a binding uses.
                        Entity.Rob = value;
                        AddConditionalIsDirty();
                        OnRemainingOnBoardChanged();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
        /// <summary>
        /// Its hooks are the OnComponentMakerReferenceId pair. ComponentMakerName below uses the
        /// OnComponentMakerReference pair.
        /// </summary>
        public string ComponentMakerNameId
        {
            get { return Entity != null ? Entity.ComponentMakerNameId : null; }
            set
            {
                if (Entity != null)
                {
                    // Logic added to OnComponentMakerReferenceIdChanging affects the value stored
                    // in ComponentMakerNameId.
                    OnComponentMakerReferenceIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentMakerNameId, value))
                    {
                        Entity.ComponentMakerNameId = value;
                        AddConditionalIsDirty();
                        OnComponentMakerReferenceIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentMakerNameId);
                }
            }
        }     
        public string ComponentMakerName
        {
            // Both maker properties read their own Entity members, and neither getter falls back
            // to the other.
            get { return Entity != null ? Entity.ComponentMakerName : null; }
            set
            {
                if (Entity != null)
                {
                    // OnComponentMakerReferenceChanging, without Id, handles the maker name, so
                    // swapping the two hook pairs would route logic to the wrong property.
                    OnComponentMakerReferenceChanging(ref value);
                    if (!object.Equals(Entity.ComponentMakerName, value))
                    {
                        Entity.ComponentMakerName = value;
                        AddConditionalIsDirty();
                        OnComponentMakerReferenceChanged();
                    }
                    RaisePropertyChanged(() => ComponentMakerName);
                }
            }
        }     
        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnPlateSheetNumberChanging(ref value);
                    // Uses the same exact string comparison as above, so a trailing space makes
                    // the new sheet number a change.
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                        OnPlateSheetNumberChanged();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }    
        public string OperationalImpactName
        {
            get { return Entity != null ? Entity.OperationalImpactName : null; }
            set
            {
                if (Entity != null)
                {
                    // OperationalImpactName and OperationalImpactDesc are stored separately, and
                    // setting one leaves the other as it was.
                    OnOperationalImpactNameChanging(ref value);
                    if (!object.Equals(Entity.OperationalImpactName, value))
                    {
                        Entity.OperationalImpactName = value;
                        AddConditionalIsDirty();
                        OnOperationalImpactNameChanged();
                    }
                    RaisePropertyChanged(() => OperationalImpactName);
                }
            }
        }   
        public string OperationalImpactDesc
        {
            get { return Entity != null ? Entity.OperationalImpactDesc : null; }
            set
            {
                if (Entity != null)
                {
                    OnOperationalImpactDescChanging(ref value);
                    // An empty string over a null description is a change and marks the model
                    // dirty, since object.Equals treats the two as different.
                    if (!object.Equals(Entity.OperationalImpactDesc, value))
                    {
                        Entity.OperationalImpactDesc = value;
                        AddConditionalIsDirty();
                        OnOperationalImpactDescChanged();
                    }
                    RaisePropertyChanged(() => OperationalImpactDesc);
                }
            }
        }   

        #endregion
        #region Command Objects
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and passes false as the third base flag. Dirty marking starts
        /// by default.
        /// </summary>
        public GlobalSpareSearchResponseViewModel(GlobalSpareSearchResponse entity, INavigationContext context)
           : this(entity, context, true) { }

        /// <summary>
        /// Wraps an existing entity, with the caller choosing whether dirty marking starts at once.
        /// OnCreated is not run on this path.
        /// </summary>
        public GlobalSpareSearchResponseViewModel(GlobalSpareSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called once the base constructor has assigned the supplied entity as Entity.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the two-argument constructor with dirty marking on from the start.
        /// </summary>
        public GlobalSpareSearchResponseViewModel(INavigationContext context)
           :this(context, true) { }

        /// <summary>
        /// Builds a fresh entity and passes true as the third base flag. OnCreated runs only on
        /// this path, and always before OnInitialised.
        /// </summary>
        public GlobalSpareSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GlobalSpareSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            // The new GlobalSpareSearchResponse is already in place as Entity when OnCreated runs.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// 
        /// This Constructor is for RadGrid. DO NOT REMOVE!!!! 
        /// 
        /// </summary>
        public GlobalSpareSearchResponseViewModel()
        {
        }

        #endregion
        #region Command Methods        
        #endregion

        #region Event Methods
        /// <summary>
        /// These hooks are empty extension points. The Changing ones receive the value by ref and
        /// can alter it before the setter compares it.
        /// </summary>
        private void OnCreated() { }
        /// <summary>
        /// Called from both non-default constructors, and being empty it leaves the wrapper exactly
        /// as the base constructor set it.
        /// </summary>
        private void OnInitialised() { }
        private void OnOperationalMinimumStockChanging(ref int? value) { }
        private void OnOperationalMinimumStockChanged() { }
        /// <summary>
        /// The IsCritical hook takes a bool by ref, so it could replace the incoming flag before
        /// the comparison.
        /// </summary>
        private void OnIsCriticalChanging(ref bool value) { }
        private void OnIsCriticalChanged() { }
        private void OnPendingOrdersCountChanging(ref int? value) { }
        private void OnPendingOrdersCountChanged() { }
        private void OnTechnicalMinimumStockChanging(ref int? value) { }
        private void OnTechnicalMinimumStockChanged() { }
        /// <summary>
        /// The string Changing hooks may also receive null, since every string setter passes its
        /// value on unchecked.
        /// </summary>
        private void OnMeasurementUnitChanging(ref string value) { }
        private void OnMeasurementUnitChanged() { }
        private void OnDrawingPositionChanging(ref string value) { }
        private void OnDrawingPositionChanged() { }
        private void OnMakerReferenceNumberChanging(ref string value) { }
        private void OnMakerReferenceNumberChanged() { }
        private void OnVesselInventoryNameChanging(ref string value) { }
        private void OnVesselInventoryNameChanged() { }
        /// <summary>
        /// The VivId Changed hook fires only after Entity.VivId already holds the new value.
        /// </summary>
        private void OnVivIdChanging(ref string value) { }
        private void OnVivIdChanged() { }
        private void OnComponentNameChanging(ref string value) { }
        private void OnComponentNameChanged() { }
        private void OnComponentIdChanging(ref string value) { }
        private void OnComponentIdChanged() { }
        private void OnVesselNameChanging(ref string value) { }
        private void OnVesselNameChanged() { }
        /// <summary>
        /// The VesselId hooks run for every set while Entity exists: Changing always, and Changed
        /// only on a real change.
        /// </summary>
        private void OnVesselIdChanging(ref string value) { }
        private void OnVesselIdChanged() { }
        private void OnPartTypeNameChanging(ref string value) { }
        private void OnPartTypeNameChanged() { }
        private void OnPartTypeIdChanging(ref string value) { }
        private void OnPartTypeIdChanged() { }

        /// <summary>
        /// The RemainingOnBoard pair is named after the property, not after the Entity.Rob member
        /// it writes to.
        /// </summary>
        private void OnRemainingOnBoardChanging(ref int value) { }
        private void OnRemainingOnBoardChanged() { }
        private void OnComponentMakerReferenceChanging(ref string value) { }
        private void OnComponentMakerReferenceChanged() { }
        /// <summary>
        /// This pair serves ComponentMakerNameId, and the pair above it, without Id, serves
        /// ComponentMakerName.
        /// </summary>
        private void OnComponentMakerReferenceIdChanging(ref string value) { }
        private void OnComponentMakerReferenceIdChanged() { }
        private void OnPlateSheetNumberChanging(ref string value) { }
        private void OnPlateSheetNumberChanged() { }

        /// <summary>
        /// The last two pairs serve OperationalImpactName and OperationalImpactDesc, and like the
        /// rest they are empty, so both values are stored as given.
        /// </summary>
        private void OnOperationalImpactNameChanging(ref string value) { }
        private void OnOperationalImpactNameChanged() { }
        private void OnOperationalImpactDescChanging(ref string value) { }
        private void OnOperationalImpactDescChanged() { }
        #endregion
    }
}
