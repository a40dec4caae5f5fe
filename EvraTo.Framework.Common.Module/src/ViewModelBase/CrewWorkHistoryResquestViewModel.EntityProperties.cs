/*
 * Exposes each field of a crew work history request entity as a bindable property that reads
 * through to the wrapped Entity and writes back into it. Every property follows one pattern: when
 * no entity is wrapped, the getter yields null or false and the setter drops the value without
 * notifying. When an entity is present, a changed value is stored first, then
 * AddConditionalIsDirty runs, and a change notification follows in every case. The constructors
 * choose between wrapping a supplied entity and creating a new empty one, and all of them forward
 * to the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewWorkHistoryResquestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.WorkAndRest.CrewWorkHistoryResquest>
    {
      
      /// <summary>
      /// The getter and setter both go through Entity and keep no copy here, so the entity stays
      /// the only store and edits made to it elsewhere show up on the next read.
      /// </summary>
      public String VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   // object.Equals compares strings by content, so if VesId is "A" and "A" is
                   // assigned again, nothing is stored and AddConditionalIsDirty is skipped;
                   // assigning "B" stores it and then calls AddConditionalIsDirty.
                   if (!object.Equals(this.Entity.VesId, value))
                   {
                       this.Entity.VesId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   // This sits outside the equality check, so a binding is notified even when the
                   // value did not change; the lambda names the property itself instead of holding
                   // its name as a string.
                   this.RaisePropertyChanged<String>(() => VesId);
                 }
            }
        }
      
      public String DepId
        {
            get { return this.Entity != null ? this.Entity.DepId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.DepId, value))
                   {
                       this.Entity.DepId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => DepId);
                 }
            }
        }
      
      public String RnkId
        {
            get { return this.Entity != null ? this.Entity.RnkId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.RnkId, value))
                   {
                       this.Entity.RnkId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => RnkId);
                 }
            }
        }
      
      /// <summary>
      /// With no entity wrapped, this reads as false, which a binding cannot tell apart from a real
      /// false on the entity.
      /// </summary>
      public Boolean IsCrewTeamStructureApplicable
        {
            get { return this.Entity != null ? this.Entity.IsCrewTeamStructureApplicable : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   // For Boolean the comparison is by value, so setting true over true only raises
                   // the notification below and does not call AddConditionalIsDirty.
                   if (!object.Equals(this.Entity.IsCrewTeamStructureApplicable, value))
                   {
                       this.Entity.IsCrewTeamStructureApplicable = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsCrewTeamStructureApplicable);
                 }
            }
        }
      
      public Boolean IsParentNodeSelected
        {
            get { return this.Entity != null ? this.Entity.IsParentNodeSelected : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsParentNodeSelected, value))
                   {
                       this.Entity.IsParentNodeSelected = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsParentNodeSelected);
                 }
            }
        }
      
      public Boolean IsShowSelectedTeam
        {
            get { return this.Entity != null ? this.Entity.IsShowSelectedTeam : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsShowSelectedTeam, value))
                   {
                       this.Entity.IsShowSelectedTeam = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsShowSelectedTeam);
                 }
            }
        }
      
      public Boolean IsShowUnassignedCrew
        {
            get { return this.Entity != null ? this.Entity.IsShowUnassignedCrew : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.IsShowUnassignedCrew, value))
                   {
                       this.Entity.IsShowUnassignedCrew = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<Boolean>(() => IsShowUnassignedCrew);
                 }
            }
        }
      
        public String CthId
        {
            get { return this.Entity != null ? this.Entity.CthId : null; }
            set
            {
                if (this.Entity != null)
                {           
                   if (!object.Equals(this.Entity.CthId, value))
                   {
                       this.Entity.CthId = value;   
                   	this.AddConditionalIsDirty();
                   }
                   this.RaisePropertyChanged<String>(() => CthId);
                 }
            }
        }
        
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true, so callers
        /// who omit the flag get that default.
        /// </summary>
        public CrewWorkHistoryResquestViewModel(EvraTo.Contracts.Custom.WorkAndRest.CrewWorkHistoryResquest entity, INavigationContext context) : this (entity, context, true) { }
        /// <summary>
        /// Wraps the entity the caller supplied, which is why the third base argument is false here
        /// and true in the overload that creates its own entity.
        /// </summary>
        public CrewWorkHistoryResquestViewModel(EvraTo.Contracts.Custom.WorkAndRest.CrewWorkHistoryResquest entity, INavigationContext context, Boolean isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true) { }
        public CrewWorkHistoryResquestViewModel(INavigationContext context) : this (context, true) { }
        /// <summary>
        /// Builds a new, empty request entity for the wrapper, so the properties above have a
        /// non-null Entity to write into from the start.
        /// </summary>
        public CrewWorkHistoryResquestViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base (new EvraTo.Contracts.Custom.WorkAndRest.CrewWorkHistoryResquest(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes no entity and no context to the base.
        /// </summary>
        public CrewWorkHistoryResquestViewModel() : base() { }
    }
}
