/*
 * Wraps a GeneralLedgerTransactionSplitDetails entity so that its calculation method, GLT id,
 * split type and start and end dates can be bound. Every getter returns the type's default when
 * there is no entity. Every setter does nothing without an entity. With an entity, the setter
 * first passes the value by ref through a Changing hook. It writes the value, calls AddIsDirty and
 * runs the Changed hook only when the value differs from the stored one. It raises PropertyChanged
 * in both cases. All of the hooks in this class are empty. Each constructor passes a different
 * first flag to the base class, depending on whether the entity is existing or new.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
	/// <summary>
	/// The View Model for the GeneralLedgerTransactionSplitDetails Entity.
	/// To add validation methods please specify them in the following class:
	/// [EvraTo.Framework.Ledger.ViewModel.Data.GeneralLedgerTransactionSplitDetailsViewModel]
	/// 
	/// To add commands please specify them in the following class:
	/// [EvraTo.Framework.Ledger.ViewModel.Data.GeneralLedgerTransactionSplitDetailsViewModel]
	/// </summary>
	public class GeneralLedgerTransactionSplitDetailsViewModel : BaseEntityWrapper<GeneralLedgerTransactionSplitDetails>
	{
		public System.String CalculationMethod
		{ 
            get
            {
                // With no entity this returns null, the default for a string.
                return Entity != null ? Entity.CalculationMethod : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    // The hook receives the value by ref, so it could replace the value before the
				    // comparison and the write.
				    OnCalculationMethodChanging(ref value);
				    // Object.Equals treats two nulls as equal, so setting null over null, or
				    // assigning the same text again, neither marks the model dirty nor runs the
				    // Changed hook.
				    if(!Object.Equals(Entity.CalculationMethod, value))
				    {
                        Entity.CalculationMethod = value;
                        AddIsDirty();
                        OnCalculationMethodChanged();
				    }
                    // The notification is raised even when the value was unchanged, as long as an
                    // entity exists.
                    RaisePropertyChanged(()=> CalculationMethod);
			    }
            }
        }

		public System.String GLTId
		{ 
            get
            {
                return Entity != null ? Entity.GLTId : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnGLTIdChanging(ref value);
				    if(!Object.Equals(Entity.GLTId, value))
				    {
                        Entity.GLTId = value;
                        AddIsDirty();
                        OnGLTIdChanged();
				    }
                    RaisePropertyChanged(()=> GLTId);
			    }
            }
        }

		public System.String SplitType
		{ 
            get
            {
                return Entity != null ? Entity.SplitType : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnSplitTypeChanging(ref value);
				    if(!Object.Equals(Entity.SplitType, value))
				    {
                        Entity.SplitType = value;
                        AddIsDirty();
                        OnSplitTypeChanged();
				    }
                    RaisePropertyChanged(()=> SplitType);
			    }
            }
        }

		public global::System.DateTime StartDate
		{ 
            get
            {
                // With no entity this returns DateTime.MinValue, the default for DateTime, rather
                // than an empty value.
                return Entity != null ? Entity.StartDate : default(global::System.DateTime);
            } 
            set
            {
                if(Entity != null)
                {
				    OnStartDateChanging(ref value);
				    if(!Object.Equals(Entity.StartDate, value))
				    {
                        Entity.StartDate = value;
                        AddIsDirty();
                        OnStartDateChanged();
				    }
                    RaisePropertyChanged(()=> StartDate);
			    }
            }
        }

		public global::System.DateTime EndDate
		{ 
            get
            {
                return Entity != null ? Entity.EndDate : default(global::System.DateTime);
            } 
            set
            {
                if(Entity != null)
                {
				    OnEndDateChanging(ref value);
				    if(!Object.Equals(Entity.EndDate, value))
				    {
                        Entity.EndDate = value;
                        AddIsDirty();
                        OnEndDateChanged();
				    }
                    RaisePropertyChanged(()=> EndDate);
			    }
            }
        }

		
		#region Command Validation
		#region Property Change Methods

		/// <summary>
		/// These hooks are empty. Each setter still calls its pair in the order Changing, compare,
		/// write, dirty, Changed.
		/// </summary>
		public void OnCalculationMethodChanging(ref System.String value) { }
		public void OnCalculationMethodChanged() { }
		public void OnGLTIdChanging(ref System.String value) { }
		public void OnGLTIdChanged() { }
		public void OnSplitTypeChanging(ref System.String value) { }
		public void OnSplitTypeChanged() { }
		public void OnStartDateChanging(ref global::System.DateTime value) { }
		public void OnStartDateChanged() { }
		public void OnEndDateChanging(ref global::System.DateTime value) { }
		public void OnEndDateChanged() { }
		#endregion

		#region Constructors
		public void OnCreated() { }
        public void OnInitialised() { }
		
		/// <summary>
		/// An existing entity is wrapped with false as the first base flag. Only OnInitialised runs
		/// here, not OnCreated.
		/// </summary>
		public GeneralLedgerTransactionSplitDetailsViewModel(GeneralLedgerTransactionSplitDetails entity, INavigationContext context) : base(entity, context,false,true)
		{
			OnInitialised();
		}
		
	    /// <summary>
	    /// A brand-new entity is created and passed with true as the first base flag. OnCreated
	    /// runs before OnInitialised.
	    /// </summary>
	    public GeneralLedgerTransactionSplitDetailsViewModel(INavigationContext context) : base(new GeneralLedgerTransactionSplitDetails(), context,true,true)
	    {
			OnCreated();
	        OnInitialised();
	    }

	    /// <summary>
	    /// No entity is passed to the base from here and no hooks run, so whether Entity is set
	    /// depends entirely on the base class.
	    /// </summary>
	    public GeneralLedgerTransactionSplitDetailsViewModel()
	    {
	    }
	    
		#endregion

		#endregion

	}
}
