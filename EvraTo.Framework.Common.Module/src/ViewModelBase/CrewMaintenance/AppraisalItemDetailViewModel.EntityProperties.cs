/*
 * Wraps an AppraisalItemDetail for binding. The Id properties and ScaleDescription read and write
 * through to the wrapped entity, while ScaleName and IsDescriptionAdded are held on the view model
 * alone. Each entity setter passes the value through a Changing hook before comparing it, and
 * calls a Changed hook only on a real change. Constructors that take a context end in
 * OnInitialised, which registers the ScaleDescription rule kept in the other half of the class.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.AppraisalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{

    public partial class AppraisalItemDetailViewModel : BaseEntityWrapper<AppraisalItemDetail>
    {
    
    #region Read-write properties
        public String AidId
        {
            // With no entity wrapped, the getters return null, so a binding reads an empty value
            // instead of failing.
            get { return (Entity != null) ? Entity.AidId: null;}
         	// Pattern for these setters: nothing happens when Entity is null. The Changing hook
         	// may rewrite value before the comparison. Dirty marking and the Changed hook run only
         	// for a real change, but PropertyChanged is raised on every assignment.
         	set 
         	{
         		if (Entity != null) 
         		{
         			OnAidIdChanging(ref value);
         			if (!object.Equals(Entity.AidId, value))
         			{
	         			Entity.AidId = value;
	         			AddConditionalIsDirty();
	         			OnAidIdChanged();
	         		}
         			RaisePropertyChanged(() => AidId);
         		}
         	}
        }
        
       public String AihId
        {
            get { return (Entity != null) ? Entity.AihId: null;}
         	set 
         	{
         		if (Entity != null) 
         		{
         			OnAihIdChanging(ref value);
         			if (!object.Equals(Entity.AihId, value))
         			{
	         			Entity.AihId = value;
	         			AddConditionalIsDirty();
	         			OnAihIdChanged();
	         		}
         			RaisePropertyChanged(() => AihId);
         		}
         	}
        }
        
       public String AslId
        {
            get { return (Entity != null) ? Entity.AslId: null;}
         	set 
         	{
         		if (Entity != null) 
         		{
         			OnAslIdChanging(ref value);
         			if (!object.Equals(Entity.AslId, value))
         			{
	         			Entity.AslId = value;
	         			AddConditionalIsDirty();
	         			OnAslIdChanged();
	         		}
         			RaisePropertyChanged(() => AslId);
         		}
         	}
        }
        
       public String ScaleDescription
        {
            get { return (Entity != null) ? Entity.ScaleDescription: null;}
         	set 
         	{
         		if (Entity != null) 
         		{
         			OnScaleDescriptionChanging(ref value);
         			if (!object.Equals(Entity.ScaleDescription, value))
         			{
	         			Entity.ScaleDescription = value;
	         			AddConditionalIsDirty();
	         			// Unlike the empty Id hooks, this one calls AddIsDirty and recomputes
	         			// IsDescriptionAdded. Both happen before PropertyChanged for
	         			// ScaleDescription is raised below.
	         			OnScaleDescriptionChanged();
	         		}
         			RaisePropertyChanged(() => ScaleDescription);
         		}
         	}
        }
        
        
        
        /// <summary>
        /// ScaleName and IsDescriptionAdded go through Set, which notifies only when the value
        /// differs. Unlike the entity setters, they make no dirty-marking call here.
        /// </summary>
        public string ScaleName
        {
            get { return _scaleName; }
            set { Set(() => ScaleName, ref _scaleName, value);}
        }
        /// <summary>
        /// OnScaleDescriptionChanged drives this flag, so a value assigned directly holds only
        /// until the next real description change.
        /// </summary>
        public bool IsDescriptionAdded
        {
            get { return _isDescriptionAdded; }
            set { Set(() => IsDescriptionAdded, ref _isDescriptionAdded, value); }
        }

    #endregion

    #region ctor
        public AppraisalItemDetailViewModel(AppraisalItemDetail entity, INavigationContext context)
            :this(entity, context, true)
        {
        }
        
        /// <summary>
        /// isStartMarkingDirty goes straight to the base, and the shorter overload passes true.
        /// </summary>
        public AppraisalItemDetailViewModel(AppraisalItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base (entity, context, false, isStartMarkingDirty, true)
        {
			// This registers the ScaleDescription rule, so an existing entity whose description is
			// blank or whitespace fails validation.
			OnInitialised();
        }
        
        public AppraisalItemDetailViewModel(INavigationContext context)
            : this( context, true)
        {
        }
        
        /// <summary>
        /// Wraps a new AppraisalItemDetail, and only this path runs OnCreated.
        /// </summary>
        public AppraisalItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base (new AppraisalItemDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is empty, so this path differs from the entity path only in the new entity
            // and the true passed to the base.
            OnCreated();
			OnInitialised();
        }
        /// <summary>
        /// Runs neither OnCreated nor OnInitialised, so no validation is registered.
        /// </summary>
        public AppraisalItemDetailViewModel()
        {
        }
        private void OnCreated()
        {
        }
        private void OnInitialised()
        {
	        CreateValidations();
        }
    
        /// <summary>
        /// These hooks are empty. Code added to a Changing hook alters what is compared and stored:
        /// trimming here would make "   " equal to a stored "", so no dirty flag would be set.
        /// </summary>
        private void OnScaleDescriptionChanging(ref String value)
        {
        }
        
        private void OnAslIdChanged()
        {
	        
        }
    
        private void OnAslIdChanging(ref String value)
        {
        }

        private void OnAidIdChanged()
        {

        }

        private void OnAidIdChanging(ref String value)
        {
        }

        private void OnAihIdChanged()
        {

        }

        private void OnAihIdChanging(ref String value)
        {
        }

        /// <summary>
        /// These hooks serve the IsSelected and IsDeleted setters in the other half of the class,
        /// with the same Changing-then-Changed order.
        /// </summary>
        private void OnIsSelectedChanged()
        {

        }

        private void OnIsSelectedChanging(ref Boolean? value)
        {
        }

        private void OnIsDeletedChanged()
        {

        }

        private void OnIsDeletedChanging(ref Boolean? value)
        {
        }

	#endregion
    }
    
}
