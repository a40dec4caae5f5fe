/*
 * Exposes a defect detail record as bindable properties, each reading through to the wrapped
 * Entity and writing back to it. Every setter takes the same path. Without a record it does
 * nothing. Otherwise it compares the old and new values with object.Equals, and only when they
 * differ stores the value and calls AddConditionalIsDirty. It then raises a change notification
 * whether or not anything changed. The constructors differ in whether they receive, create or omit
 * the record, and they pass isStartMarkingDirty on to the base.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a defect detail record. Nullable properties read null with no record, so a missing
    /// record looks the same as an empty field.
    /// </summary>
    public partial class DefectDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.DefectManager.DefectDetail>
    {
      
      public String CurId
        {
            get { return this.Entity != null ? this.Entity.CurId : null; }
            set
            {
                // Without a record the assigned value is thrown away, with no dirty mark and no
                // notification, so a binding that writes before a record is attached reads null
                // again on its next read.
                if (this.Entity != null)
                {           
                   // Null and an empty string are different values here, so replacing null with an
                   // empty string marks the record dirty.
                   if (!object.Equals(this.Entity.CurId, value))
                   {
                       // The value is stored before AddConditionalIsDirty runs, so anything that
                       // call reads from the record already holds the new value.
                       this.Entity.CurId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   // This sits outside the equality check, so assigning the current value still
                   // notifies. Setting CurId to "A" when it already holds "A" raises the
                   // notification without marking the record dirty. The lambda names the property
                   // rather than a string literal, so a rename keeps the notification in step.
                   this.RaisePropertyChanged<String>(() => CurId);
                 }
            }
        }
      
      public String DefectDescription
        {
            get { return this.Entity != null ? this.Entity.DefectDescription : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // object.Equals on two strings compares them ordinally and with case, so
                   // changing "crack" to "Crack" counts as a change and marks the record dirty. A
                   // trailing space also counts as a change.
                   if (!object.Equals(this.Entity.DefectDescription, value))
                   {
                       this.Entity.DefectDescription = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => DefectDescription);
                 }
            }
        }
      
      public String RepairSpecification
        {
            get { return this.Entity != null ? this.Entity.RepairSpecification : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // No length, format or trimming is applied. Any string, including an empty one,
                   // is stored exactly as given.
                   if (!object.Equals(this.Entity.RepairSpecification, value))
                   {
                       this.Entity.RepairSpecification = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => RepairSpecification);
                 }
            }
        }
      
      public EvraTo.Contracts.Custom.DefectManager.DefectHeaderDetail HeaderDetail
        {
            get { return this.Entity != null ? this.Entity.HeaderDetail : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // object.Equals uses HeaderDetail's own Equals if the type defines one,
                   // otherwise reference identity. Edits made inside the same HeaderDetail
                   // instance never pass through this setter, so they neither mark the record
                   // dirty nor raise this notification.
                   if (!object.Equals(this.Entity.HeaderDetail, value))
                   {
                       this.Entity.HeaderDetail = value;   
                   	this.AddConditionalIsDirty();
                   }
                   // The notification also fires when the same instance is assigned again.
                   // Reassigning HeaderDetail after editing it in place therefore makes listeners
                   // re-read it, and the record is not marked dirty.
                   this.RaisePropertyChanged<EvraTo.Contracts.Custom.DefectManager.DefectHeaderDetail>(() => HeaderDetail);
                 }
            }
        }
      
      public String YardGuaranteeNumber
        {
            get { return this.Entity != null ? this.Entity.YardGuaranteeNumber : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.YardGuaranteeNumber, value))
                   {
                       this.Entity.YardGuaranteeNumber = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => YardGuaranteeNumber);
                 }
            }
        }
      
      /// <summary>
      /// Turning this off leaves the off-hire fields below as they are; nothing here clears them.
      /// </summary>
      public Boolean IsOffHire
        {
            // With no record this reads false, so a bound control cannot tell a missing record
            // from a flag that is genuinely off.
            get { return this.Entity != null ? this.Entity.IsOffHire : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   // object.Equals boxes both Booleans and compares their values. Setting true
                   // over true only notifies, while setting true over false stores the value and
                   // marks the record dirty.
                   if (!object.Equals(this.Entity.IsOffHire, value))
                   {
                       this.Entity.IsOffHire = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsOffHire);
                 }
            }
        }
      
      public String OffHirePeriodId
        {
            get { return this.Entity != null ? this.Entity.OffHirePeriodId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // The period id is stored whatever IsOffHire holds. The setter does not check
                   // that off-hire is switched on before accepting a value.
                   if (!object.Equals(this.Entity.OffHirePeriodId, value))
                   {
                       this.Entity.OffHirePeriodId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => OffHirePeriodId);
                 }
            }
        }
      
      public String ImpactId
        {
            get { return this.Entity != null ? this.Entity.ImpactId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // Assigning null over a non-null id counts as a change. It clears the id on the
                   // record and marks it dirty.
                   if (!object.Equals(this.Entity.ImpactId, value))
                   {
                       this.Entity.ImpactId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => ImpactId);
                 }
            }
        }
      
      public Boolean IsClassApprovalRequired
        {
            get { return this.Entity != null ? this.Entity.IsClassApprovalRequired : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   // The Boolean flags from here through IsGasFree are each stored on their own
                   // field. Setting one leaves the others unchanged, and no combination of them is
                   // checked here.
                   if (!object.Equals(this.Entity.IsClassApprovalRequired, value))
                   {
                       this.Entity.IsClassApprovalRequired = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsClassApprovalRequired);
                 }
            }
        }
      
      public Boolean DispensationInPlace
        {
            get { return this.Entity != null ? this.Entity.DispensationInPlace : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.DispensationInPlace, value))
                   {
                       this.Entity.DispensationInPlace = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => DispensationInPlace);
                 }
            }
        }
      
      public Boolean IsJSARequired
        {
            get { return this.Entity != null ? this.Entity.IsJSARequired : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsJSARequired, value))
                   {
                       this.Entity.IsJSARequired = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsJSARequired);
                 }
            }
        }
      
      public Boolean IsMOCRequired
        {
            get { return this.Entity != null ? this.Entity.IsMOCRequired : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsMOCRequired, value))
                   {
                       this.Entity.IsMOCRequired = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsMOCRequired);
                 }
            }
        }
      
      public Boolean IsGasFree
        {
            get { return this.Entity != null ? this.Entity.IsGasFree : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsGasFree, value))
                   {
                       this.Entity.IsGasFree = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsGasFree);
                 }
            }
        }
      
      /// <summary>
      /// PlkIdOffHireType and OffHireType are written independently; setting one never updates the
      /// other.
      /// </summary>
      public String PlkIdOffHireType
        {
            get { return this.Entity != null ? this.Entity.PlkIdOffHireType : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.PlkIdOffHireType, value))
                   {
                       this.Entity.PlkIdOffHireType = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => PlkIdOffHireType);
                 }
            }
        }
      
      public String OffHireType
        {
            get { return this.Entity != null ? this.Entity.OffHireType : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.OffHireType, value))
                   {
                       this.Entity.OffHireType = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => OffHireType);
                 }
            }
        }
      
      public String DwcId
        {
            get { return this.Entity != null ? this.Entity.DwcId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // Ids are kept as plain strings. Nothing here checks that an id refers to an
                   // existing entry before it is written to the record.
                   if (!object.Equals(this.Entity.DwcId, value))
                   {
                       this.Entity.DwcId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => DwcId);
                 }
            }
        }
      
      public String COCStatusId
        {
            get { return this.Entity != null ? this.Entity.COCStatusId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // As with the other ids, the value is written straight through with no
                   // conversion. A status id changed only in letter case still marks the record
                   // dirty.
                   if (!object.Equals(this.Entity.COCStatusId, value))
                   {
                       this.Entity.COCStatusId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => COCStatusId);
                 }
            }
        }
      
        public String HotelDefectWorkOrderId
        {
            get { return this.Entity != null ? this.Entity.HotelDefectWorkOrderId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // Clearing this id by assigning null writes null onto the record itself,
                   // because the setter applies no substitution or default.
                   if (!object.Equals(this.Entity.HotelDefectWorkOrderId, value))
                   {
                       this.Entity.HotelDefectWorkOrderId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => HotelDefectWorkOrderId);
                 }
            }
        }
        
        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public DefectDetailViewModel(EvraTo.Contracts.Custom.DefectManager.DefectDetail entity, INavigationContext context) : this (entity, context, true) { }
        /// <summary>
        /// A supplied record reaches the base with false as the third argument; only the
        /// constructors that create the record pass true.
        /// </summary>
        public DefectDetailViewModel(EvraTo.Contracts.Custom.DefectManager.DefectDetail entity, INavigationContext context, Boolean isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true) { }
        /// <summary>
        /// Delegates to the creating constructor with isStartMarkingDirty set to true. A new empty
        /// record is built and dirty marking starts enabled.
        /// </summary>
        public DefectDetailViewModel(INavigationContext context) : this (context, true) { }
        /// <summary>
        /// The record is created here, so the base receives true as the third argument.
        /// </summary>
        public DefectDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base (new EvraTo.Contracts.Custom.DefectManager.DefectDetail(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Calls the base without a record; every property copes with Entity being null.
        /// </summary>
        public DefectDetailViewModel() : base() { }
    }
}
