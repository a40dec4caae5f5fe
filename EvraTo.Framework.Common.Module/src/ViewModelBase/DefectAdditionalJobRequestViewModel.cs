/*
 * Wraps a defect additional job request entity in bindable properties for the vessel, area, job
 * type, job name and full text search fields. Each getter reads straight from Entity, or returns
 * null or false while no entity is wrapped. Each setter writes only when an entity exists, calls
 * AddConditionalIsDirty only when the value really changes, and raises a change notification after
 * any assignment that reaches the entity. The constructors either wrap a given request or create a
 * new one, and they differ only in the flags they pass to the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DefectAdditionalJobRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.DefectManager.DefectAdditionalJobRequest>
    {
      
      /// <summary>
      /// A setter call made while Entity is null is silently lost: nothing is stored, the wrapper
      /// is not marked dirty, and no notification is raised.
      /// </summary>
      public String VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // Strings are compared by content, so with VesselId at "V1", assigning "V1"
                   // again skips the store and AddConditionalIsDirty, while assigning "V2" runs
                   // both.
                   if (!object.Equals(this.Entity.VesselId, value))
                   {
                       // The value is stored before AddConditionalIsDirty and the notification
                       // run, so anything reacting to either one already reads the new value.
                       this.Entity.VesselId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   // Raised even when the value was unchanged, so a bound control gets a refresh
                   // on every assignment made while an entity is present.
                   this.RaisePropertyChanged<String>(() => VesselId);
                 }
            }
        }
      
      public String TopSystemAreaId
        {
            get { return this.Entity != null ? this.Entity.TopSystemAreaId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.TopSystemAreaId, value))
                   {
                       this.Entity.TopSystemAreaId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => TopSystemAreaId);
                 }
            }
        }
      
      public String PgrId
        {
            get { return this.Entity != null ? this.Entity.PgrId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.PgrId, value))
                   {
                       this.Entity.PgrId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => PgrId);
                 }
            }
        }
      
      public String PtrId
        {
            get { return this.Entity != null ? this.Entity.PtrId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.PtrId, value))
                   {
                       this.Entity.PtrId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => PtrId);
                 }
            }
        }
      
      public String JobTypeId
        {
            get { return this.Entity != null ? this.Entity.JobTypeId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.JobTypeId, value))
                   {
                       this.Entity.JobTypeId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => JobTypeId);
                 }
            }
        }
      
      /// <summary>
      /// Reads as false when no entity is wrapped; setting the same Boolean again notifies without
      /// calling AddConditionalIsDirty.
      /// </summary>
      public Boolean IsFullTextSearch
        {
            get { return this.Entity != null ? this.Entity.IsFullTextSearch : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsFullTextSearch, value))
                   {
                       this.Entity.IsFullTextSearch = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsFullTextSearch);
                 }
            }
        }
      
        public String JobName
        {
            get { return this.Entity != null ? this.Entity.JobName : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.JobName, value))
                   {
                       this.Entity.JobName = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => JobName);
                 }
            }
        }
        
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, the default that the other overloads
        /// also use.
        /// </summary>
        public DefectAdditionalJobRequestViewModel(EvraTo.Contracts.Custom.DefectManager.DefectAdditionalJobRequest entity, INavigationContext context) : this (entity, context, true) { }
        /// <summary>
        /// Passes false as the third base argument because the request comes from the caller rather
        /// than being created here.
        /// </summary>
        public DefectAdditionalJobRequestViewModel(EvraTo.Contracts.Custom.DefectManager.DefectAdditionalJobRequest entity, INavigationContext context, Boolean isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true) { }
        public DefectAdditionalJobRequestViewModel(INavigationContext context) : this (context, true) { }
        /// <summary>
        /// Creates a fresh request entity and passes true as the third base argument, the
        /// counterpart of the false used for a caller-supplied entity.
        /// </summary>
        public DefectAdditionalJobRequestViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base (new EvraTo.Contracts.Custom.DefectManager.DefectAdditionalJobRequest(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes no entity and no context to the base.
        /// </summary>
        public DefectAdditionalJobRequestViewModel() : base() { }
    }
}
