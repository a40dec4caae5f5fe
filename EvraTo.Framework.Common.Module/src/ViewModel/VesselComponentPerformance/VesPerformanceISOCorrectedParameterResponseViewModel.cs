/*
 * Wraps one ISO-corrected parameter response entity for binding, and gives each row its own copy
 * of a shared set of load-point columns with cell values filled from sibling rows. Each
 * entity-backed setter does nothing when no entity is wrapped. Otherwise it runs a Changing hook
 * that may rewrite the incoming value, and writes through with a dirty mark and a Changed hook
 * only when the value differs. It then raises PropertyChanged either way. SetColumnList copies the
 * column definitions and fills the "AVG RUN" and "ISO CORRECTED" cells from rows whose LookupCode
 * equals this row's. Cleanup empties and drops that column list before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class VesPerformanceISOCorrectedParameterResponseViewModel: BaseEntityWrapper<VesPerformanceISOCorrectedParameterResponse>
    {
        /// <summary>
        /// Backing list for Columns. It stays null until SetColumnList receives a non-empty
        /// definition list, and Cleanup sets it back to null.
        /// </summary>
        private List<ISOLoadPointAdditionalColumns> _columns;
        public List<ISOLoadPointAdditionalColumns> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                // Stores the list through the base class's Set helper, keyed by the Columns
                // property expression, so the change is reported under the Columns name.
                Set(() => Columns, ref _columns, value);
            }
        }

       

        /// <summary>
        /// Sets and gets the PipId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string PipId
        {
            // Returns null when no entity is wrapped, so bindings read an empty value instead of
            // hitting a null Entity.
            get { return this.Entity == null? default(string): Entity.PipId; }
            set 
            {
                if (this.Entity != null)
                {
                    // The value is passed by ref, so a Changing implementation elsewhere in the
                    // class may replace it before the comparison below. If no part of the class
                    // implements the hook, the call does nothing.
                    OnPipIdChanging(ref value);
                    // object.Equals compares by value and treats two nulls as equal, so assigning
                    // the same string again leaves the entity untouched and skips the dirty mark
                    // and the Changed hook.
                    if(!object.Equals(Entity.PipId, value))
                    {
                        Entity.PipId = value;
                        // Reached only when the stored value actually changed, so re-assigning an
                        // identical value does not feed dirty tracking.
                        AddConditionalIsDirty();
                        OnPipIdChanged();
                    }
                    // Raised even when the value was unchanged, so bound targets refresh on every
                    // assignment while an entity is present. When Entity is null, nothing is
                    // raised at all.
                    RaisePropertyChanged(() => this.PipId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the SourceTypeId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string SourceTypeId
        {
            get { return this.Entity == null? default(string): Entity.SourceTypeId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnSourceTypeIdChanging(ref value);
                    // Same guarded write-through as PipId: the Changing hook may alter the value,
                    // and only a differing value reaches the entity and the dirty mark.
                    if(!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                        OnSourceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the SourceId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string SourceId
        {
            get { return this.Entity == null? default(string): Entity.SourceId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if(!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the TalIdParameter property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string TalIdParameter
        {
            get { return this.Entity == null? default(string): Entity.TalIdParameter; }
            set 
            {
                if (this.Entity != null)
                {
                    OnTalIdParameterChanging(ref value);
                    if(!object.Equals(Entity.TalIdParameter, value))
                    {
                        Entity.TalIdParameter = value;
                        AddConditionalIsDirty();
                        OnTalIdParameterChanged();
                    }
                    RaisePropertyChanged(() => this.TalIdParameter);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the LPDId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LPDId
        {
            get { return this.Entity == null? default(string): Entity.LPDId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnLPDIdChanging(ref value);
                    if(!object.Equals(Entity.LPDId, value))
                    {
                        Entity.LPDId = value;
                        AddConditionalIsDirty();
                        OnLPDIdChanged();
                    }
                    RaisePropertyChanged(() => this.LPDId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the CylinderNumber property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? CylinderNumber
        {
            // Yields null both when no entity is wrapped and when the entity holds no cylinder
            // number, so the two cases look the same to a caller.
            get { return this.Entity == null? default(int?): Entity.CylinderNumber; }
            set 
            {
                if (this.Entity != null)
                {
                    OnCylinderNumberChanging(ref value);
                    // For int?, null and null compare equal, but null and 0 differ, so clearing a
                    // number to null counts as a change and marks dirty.
                    if(!object.Equals(Entity.CylinderNumber, value))
                    {
                        Entity.CylinderNumber = value;
                        AddConditionalIsDirty();
                        OnCylinderNumberChanged();
                    }
                    RaisePropertyChanged(() => this.CylinderNumber);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the MeasuredValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal MeasuredValue
        {
            // A non-nullable decimal, so a missing entity reads as 0. SetColumnList also treats 0
            // as "no value".
            get { return this.Entity == null? default(decimal): Entity.MeasuredValue; }
            set 
            {
                if (this.Entity != null)
                {
                    OnMeasuredValueChanging(ref value);
                    // Boxed decimals compare by numeric value, so assigning 1.00m over a stored
                    // 1.0m is not a change and does not mark the entity dirty.
                    if(!object.Equals(Entity.MeasuredValue, value))
                    {
                        Entity.MeasuredValue = value;
                        AddConditionalIsDirty();
                        OnMeasuredValueChanged();
                    }
                    RaisePropertyChanged(() => this.MeasuredValue);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the IsoValue property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal IsoValue
        {
            get { return this.Entity == null? default(decimal): Entity.IsoValue; }
            set 
            {
                if (this.Entity != null)
                {
                    OnIsoValueChanging(ref value);
                    if(!object.Equals(Entity.IsoValue, value))
                    {
                        Entity.IsoValue = value;
                        AddConditionalIsDirty();
                        OnIsoValueChanged();
                    }
                    RaisePropertyChanged(() => this.IsoValue);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the Deleted property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool Deleted
        {
            // Reads false when no entity is wrapped.
            get { return this.Entity == null? default(bool): Entity.Deleted; }
            set 
            {
                if (this.Entity != null)
                {
                    OnDeletedChanging(ref value);
                    if(!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the VesselId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null? default(string): Entity.VesselId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if(!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the PtrId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string PtrId
        {
            get { return this.Entity == null? default(string): Entity.PtrId; }
            set 
            {
                if (this.Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if(!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
            
        /// <summary>
        /// Sets and gets the LookupCode property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LookupCode
        {
            // SetColumnList matches the LookupCode of other rows against this value, so it must be
            // set before that method is called, or no cell is filled.
            get { return this.Entity == null? default(string): Entity.LookupCode; }
            set 
            {
                if (this.Entity != null)
                {
                    OnLookupCodeChanging(ref value);
                    if(!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }
                    RaisePropertyChanged(() => this.LookupCode);
                }
            }
        }
        
	    /// <summary>
	    /// Wraps an existing entity and starts dirty marking by default by passing true for
	    /// isStartMarkingDirty.
	    /// </summary>
	    public VesPerformanceISOCorrectedParameterResponseViewModel(VesPerformanceISOCorrectedParameterResponse entity, INavigationContext context)
	    	: this(entity, context, true)
	    {
	    }

	    /// <summary>
	    /// Wraps an existing entity, passing false as the third base argument. Unlike the
	    /// constructor that creates an entity, it skips OnCreated and runs only OnInitialised.
	    /// </summary>
	    public VesPerformanceISOCorrectedParameterResponseViewModel(VesPerformanceISOCorrectedParameterResponse entity, INavigationContext context, bool isStartMarkingDirty)
	    	: base(entity, context, false, isStartMarkingDirty, true)
	    {
	    	// Runs after the base constructor has stored the entity and context, so the hook can
	    	// read Entity.
	    	OnInitialised();
	    }

		/// <summary>
        /// Initializes a new instance of the VesPerformanceISOCorrectedParameterResponseViewModel class. 
        /// </summary>
	    public VesPerformanceISOCorrectedParameterResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
		    : base(new VesPerformanceISOCorrectedParameterResponse(), context, true, isStartMarkingDirty, true)
	    {
            // OnCreated runs only on this path, where a new empty entity was built, and always
            // before OnInitialised.
            OnCreated();
		    OnInitialised();
	    }

        /// <summary>
        /// Builds this row's Columns from shared definitions, then scans isoList for matching
        /// values. A null or empty genericColumns does nothing, leaving any earlier Columns in
        /// place. Otherwise isoList is enumerated directly, so it must not be null.
        /// </summary>
        public void SetColumnList(List<ISOLoadPointAdditionalColumns> genericColumns, List<VesPerformanceISOCorrectedParameterResponse> isoList)
        {
            if (genericColumns != null && genericColumns.Any())
            {
                if (Columns != null)
                {
                    // Clears the old list in place before a new one replaces it, so any other
                    // holder of the old list reference also sees it emptied.
                    Columns.Clear();
                }

                // Each definition is copied into a new column tied to this view model's
                // NavigationContext. Cell values written below therefore change only this row's
                // copies and never the shared definitions. CellValue is copied too, so a column
                // that no row matches keeps the definition's value.
                Columns = new List<ISOLoadPointAdditionalColumns>(genericColumns.Select(x => new ISOLoadPointAdditionalColumns(NavigationContext)
                {
                    Identifier = x.Identifier,
                    Header=x.Header,
                    HeaderGroupNameWrapping=x.HeaderGroupNameWrapping,
                    HeaderGroupName=x.HeaderGroupName,
                    HeaderGroupText=x.HeaderGroupText,
                    ContentTemplate=x.ContentTemplate,
                    FooterValue=x.FooterValue,
                    FooterStyle=x.FooterStyle,
                    CellValue=x.CellValue

                }));

                foreach (VesPerformanceISOCorrectedParameterResponse loadFoRun in isoList)
                {
                    // Rows without an LPDId or LookupCode are skipped entirely. This also keeps
                    // the Equals calls below from running on a null string.
                    if (!string.IsNullOrWhiteSpace(loadFoRun.LPDId) && !string.IsNullOrWhiteSpace(loadFoRun.LookupCode))
                    {
                        foreach (ISOLoadPointAdditionalColumns column in Columns)
                        {
                            // All three tests must hold: the header is exactly "AVG RUN", the
                            // column Identifier equals the row's LPDId, and the row's LookupCode
                            // equals this view model's. The comparisons are case-sensitive. A
                            // column with a null Header would throw here.
                            if (column.Header.Equals("AVG RUN") && loadFoRun.LPDId.Equals(column.Identifier) && loadFoRun.LookupCode.Equals(LookupCode))
                            {
                                // A zero MeasuredValue becomes null, so the cell shows blank
                                // rather than 0. For example, 12.5 is written as 12.5, while 0 is
                                // written as null. If several rows match the same column, the last
                                // one in isoList wins.
                                column.CellValue = loadFoRun.MeasuredValue != 0 ? loadFoRun.MeasuredValue : default(decimal?);
                            }


                            // The header text includes an embedded newline and must match exactly,
                            // newline included.
                            if (column.Header.Equals("ISO CORRECTED \nVALUES") && loadFoRun.LPDId.Equals(column.Identifier) && loadFoRun.LookupCode.Equals(LookupCode))
                            {
                                // Same rule as the AVG RUN cell, using IsoValue: 0 becomes null
                                // and any other value is copied.
                                column.CellValue = loadFoRun.IsoValue != 0 ? loadFoRun.IsoValue : default(decimal?);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the column list before the base cleanup. It works on the field directly, so no
        /// Columns change notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_columns != null)
            {
                // Clearing before nulling also empties the list for any binding that still holds a
                // reference to it.
                _columns.Clear();
                _columns = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Hook declarations for the setters above. A Changing hook takes the new value by ref and
        /// may modify it. Hooks with no implementation anywhere in the class cost nothing, and
        /// their calls vanish.
        /// </summary>
        partial void OnPipIdChanging(ref string value);
        partial void OnPipIdChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnTalIdParameterChanging(ref string value);
        partial void OnTalIdParameterChanged();
        partial void OnLPDIdChanging(ref string value);
        partial void OnLPDIdChanged();
        partial void OnCylinderNumberChanging(ref int? value);
        partial void OnCylinderNumberChanged();
        partial void OnMeasuredValueChanging(ref decimal value);
        partial void OnMeasuredValueChanged();
        partial void OnIsoValueChanging(ref decimal value);
        partial void OnIsoValueChanged();
        partial void OnDeletedChanging(ref bool value);
        partial void OnDeletedChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();
    }
}
