/*
 * Wraps a VoyageDashboardDetailResponse entity in a bindable view model whose four properties read
 * and write the entity's fields directly. Each setter runs the same sequence. First, a Changing
 * hook may rewrite the incoming value. Then, only if the value differs from the stored one, the
 * value is stored, AddConditionalIsDirty is called and a Changed hook runs. Last, a
 * PropertyChanged notification is raised. Every constructor path ends in OnInitialised, defined in
 * the other part of this class, which may set status names through these same setters.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class VoyageDashboardDetailResponseViewModel: EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageDashboardDetailResponse>
    {	
        
        // Initialise your properties in this constructor 
        public VoyageDashboardDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageDashboardDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the third base argument,
        /// where the constructor that builds its own entity passes true. The two-argument
        /// constructor chains here with isStartMarkingDirty set to true.
        /// </summary>
        public VoyageDashboardDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageDashboardDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a new, empty entity to wrap instead of taking one from the caller.
        /// </summary>
        public VoyageDashboardDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty):base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageDashboardDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this path, and before OnInitialised, so it sees the fresh
            // entity before any status name is rewritten.
            OnCreated();
            OnInitialised ();
        }

        #region Properties

        #region VesId
        /// <summary> 
        /// Sets and gets the VesId property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String VesId 
        {
            get
            {
                // With no entity the getter yields null rather than throwing.
                return Entity != null ? Entity.vesId : default(System.String);
            } 
            set
            {
                // With no entity the whole setter is skipped: no hook runs, nothing is stored and
                // no notification is raised.
                if ( Entity != null)
				{
					// The hook gets the value by reference, so it can replace it before the
					// comparison and the store. If no part of the class implements the hook, the
					// call has no effect.
					OnvesIdChanging (ref value);
					// object.Equals treats two nulls as equal, so assigning null over null stores
					// nothing, leaves the dirty state alone and skips the Changed hook.
					if (!object.Equals (Entity.vesId, value)) {
						Entity.vesId = value;
						AddConditionalIsDirty ();
	            		OnvesIdChanged ();
					}
					// Raised outside the equality check, so bindings are notified on every
					// assignment, including one that changes nothing.
					RaisePropertyChanged<System.String>(() => VesId);
				}			
            }
        }
        #endregion

        #region FromActivityStatusName
        /// <summary> 
        /// Sets and gets the FromActivityStatusName property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String FromActivityStatusName 
        {
            get
            {
                return Entity != null ? Entity.fromActivityStatusName : default(System.String);
            } 
            set
            {
                if ( Entity != null)
				{
					OnfromActivityStatusNameChanging (ref value);
					if (!object.Equals (Entity.fromActivityStatusName, value)) {
						Entity.fromActivityStatusName = value;
						AddConditionalIsDirty ();
	            		OnfromActivityStatusNameChanged ();
					}
					RaisePropertyChanged<System.String>(() => FromActivityStatusName);
				}			
            }
        }
        #endregion

        #region ToActivityStatusName
        /// <summary> 
        /// Sets and gets the ToActivityStatusName property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.String ToActivityStatusName 
        {
            get
            {
                return Entity != null ? Entity.toActivityStatusName : default(System.String);
            } 
            set
            {
                if ( Entity != null)
				{
					OntoActivityStatusNameChanging (ref value);
					if (!object.Equals (Entity.toActivityStatusName, value)) {
						Entity.toActivityStatusName = value;
						AddConditionalIsDirty ();
	            		OntoActivityStatusNameChanged ();
					}
					RaisePropertyChanged<System.String>(() => ToActivityStatusName);
				}			
            }
        }
        #endregion

        #region FutureProposedPortCallCount
        /// <summary> 
        /// Sets and gets the FutureProposedPortCallCount property. 
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.Int32? FutureProposedPortCallCount 
        {
            get
            {
                // A nullable count keeps "no value" apart from zero.
                return Entity != null ? Entity.futureProposedPortCallCount : default(System.Int32?);
            } 
            set
            {
                if ( Entity != null)
				{
					OnfutureProposedPortCallCountChanging (ref value);
					// Null and 0 are not equal here, so setting 0 over null counts as a change and
					// marks the wrapper dirty.
					if (!object.Equals (Entity.futureProposedPortCallCount, value)) {
						Entity.futureProposedPortCallCount = value;
						AddConditionalIsDirty ();
	            		OnfutureProposedPortCallCountChanged ();
					}
					RaisePropertyChanged<System.Int32?>(() => FutureProposedPortCallCount);
				}			
            }
        }
        #endregion

        #endregion		
        /// <summary>
        /// One hook pair per property: the Changing hook can rewrite the value, and the Changed
        /// hook runs only after a differing value has been stored.
        /// </summary>
        partial void OnvesIdChanging(ref System.String value);
        partial void OnvesIdChanged();
        partial void OnfromActivityStatusNameChanging(ref System.String value);
        partial void OnfromActivityStatusNameChanged();
        partial void OntoActivityStatusNameChanging(ref System.String value);
        partial void OntoActivityStatusNameChanged();
        partial void OnfutureProposedPortCallCountChanging(ref System.Int32? value);
        partial void OnfutureProposedPortCallCountChanged();
    }
}
