/*
 * Wraps a LinkedEPermitMaintainerDetailResponse for binding. Each entity-backed property reads and
 * writes straight through to Entity, while IsMapped, LinkedPermit and the status fields live only
 * on the view model. Two commands act on the row: one opens the permit's edit dialog in view mode,
 * and the other asks for confirmation and then hands the row to whoever set OnDeleted. The row
 * never removes itself; the owner's OnDeleted callback does that work. Cleanup drops the commands
 * and the callback so the owner's handler is no longer held.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.EPermitMaintainer
{
	public partial class LinkedEPermitMaintainerDetailResponseViewModel : BaseEntityWrapper<LinkedEPermitMaintainerDetailResponse>
    {
		/// <summary>
		/// Wraps an existing entity with isStartMarkingDirty set to true by chaining to the
		/// three-argument constructor.
		/// </summary>
		public LinkedEPermitMaintainerDetailResponseViewModel(LinkedEPermitMaintainerDetailResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Unlike the context-only constructor, this path does not call OnCreated or OnInitialised,
		/// and it passes false where that constructor passes true as the base's third argument.
		/// </summary>
		public LinkedEPermitMaintainerDetailResponseViewModel(LinkedEPermitMaintainerDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		#region [Constructor]'s
		/// <summary>
		/// Builds a fresh empty entity instead of wrapping one, then runs the OnCreated and
		/// OnInitialised hooks in that order once the base is set up.
		/// </summary>
		public LinkedEPermitMaintainerDetailResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
			: base(new LinkedEPermitMaintainerDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion

		#region [Properties]'s

		#region [Local Properties]

		/// <summary>
		/// Set by the owner of this row; DeletePermit invokes it with this row after the user
		/// confirms, and Cleanup clears it.
		/// </summary>
		public Action<LinkedEPermitMaintainerDetailResponseViewModel> OnDeleted;

        private bool _isMapped;
        /// <summary>
        /// Held only in the view model, not on Entity, so changing it does not call
        /// AddConditionalIsDirty; MvvmLight's Set raises PropertyChanged only when the value
        /// differs.
        /// </summary>
        public bool IsMapped
        {
            get { return _isMapped; }
            set
            {
                Set(() => IsMapped, ref _isMapped, value);
            }
        }

        private string _linkedPermit;
        public string LinkedPermit
        {
            get { return _linkedPermit; }
            set
            {
                Set(() => LinkedPermit, ref _linkedPermit, value);
            }
        }

        private string _statusShortCode;
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }

        private string _statusId;
        public string StatusId
        {
            get { return _statusId; }
            set
            {
                Set(() => StatusId, ref _statusId, value);
            }
        }

        private string _statusColor;
        public string StatusColor
        {
            get { return _statusColor; }
            set
            {
                Set(() => StatusColor, ref _statusColor, value);
            }
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Sets and get the MmaId for the viewmodel
        /// </summary>
        public System.String MmaId
		{
			// Returns null while no entity is attached rather than throwing.
			get { return (this.Entity == null ? null : this.Entity.MmaId); }

			set
			{	
				// Every entity-backed setter here uses this pattern. With no entity the assignment
				// is ignored. OnMmaIdChanging may rewrite the value by ref. Only a value that
				// differs by Object.Equals is written, marked through AddConditionalIsDirty and
				// followed by OnMmaIdChanged. PropertyChanged is raised even when the value was
				// unchanged.
				if (this.Entity != null)
				{
					OnMmaIdChanging(ref value);
					if (!Object.Equals( this.Entity.MmaId, value ))
					{ 
						this.Entity.MmaId = value;
						AddConditionalIsDirty();

						OnMmaIdChanged();
					}

					this.RaisePropertyChanged(() => MmaId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the SourceId for the viewmodel
		/// </summary>
		public System.String SourceId
		{
			get { return (this.Entity == null ? null : this.Entity.SourceId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnSourceIdChanging(ref value);
					if (!Object.Equals( this.Entity.SourceId, value ))
					{ 
						this.Entity.SourceId = value;
						AddConditionalIsDirty();

						OnSourceIdChanged();
					}

					this.RaisePropertyChanged(() => SourceId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the EPermitId for the viewmodel
		/// </summary>
		public System.String EPermitId
		{
			get { return (this.Entity == null ? null : this.Entity.EPermitId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnEPermitIdChanging(ref value);
					if (!Object.Equals( this.Entity.EPermitId, value ))
					{ 
						this.Entity.EPermitId = value;
						AddConditionalIsDirty();

						OnEPermitIdChanged();
					}

					this.RaisePropertyChanged(() => EPermitId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the AssociationTypeId for the viewmodel
		/// </summary>
		public System.String AssociationTypeId
		{
			get { return (this.Entity == null ? null : this.Entity.AssociationTypeId); } 

			set
			{	
				if (this.Entity != null)
				{
					OnAssociationTypeIdChanging(ref value);
					if (!Object.Equals( this.Entity.AssociationTypeId, value ))
					{ 
						this.Entity.AssociationTypeId = value;
						AddConditionalIsDirty();

						OnAssociationTypeIdChanged();
					}

					this.RaisePropertyChanged(() => AssociationTypeId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the EPermitName for the viewmodel
		/// </summary>
		public System.String EPermitName
		{
			get { return (this.Entity == null ? null : this.Entity.EPermitName); } 

			set
			{	
				if (this.Entity != null)
				{
					OnEPermitNameChanging(ref value);
					if (!Object.Equals( this.Entity.EPermitName, value ))
					{ 
						this.Entity.EPermitName = value;
						AddConditionalIsDirty();

						OnEPermitNameChanged();
					}

					this.RaisePropertyChanged(() => EPermitName);
				}	
			}
		}
		/// <summary>
		/// Sets and get the EpermitStatus for the viewmodel
		/// </summary>
		public System.String EpermitStatus
		{
			get { return (this.Entity == null ? null : this.Entity.EpermitStatus); } 

			set
			{	
				if (this.Entity != null)
				{
					OnEpermitStatusChanging(ref value);
					if (!Object.Equals( this.Entity.EpermitStatus, value ))
					{ 
						this.Entity.EpermitStatus = value;
						AddConditionalIsDirty();

						OnEpermitStatusChanged();
					}

					this.RaisePropertyChanged(() => EpermitStatus);
				}	
			}
		}
		/// <summary>
		/// Sets and get the IsDeleted for the viewmodel
		/// </summary>
		public System.Boolean IsDeleted
		{
			// A missing entity reads as false rather than failing.
			get { return (this.Entity == null ? false : this.Entity.IsDeleted); } 

			set
			{	
				if (this.Entity != null)
				{
					OnIsDeletedChanging(ref value);
					if (!Object.Equals( this.Entity.IsDeleted, value ))
					{ 
						this.Entity.IsDeleted = value;
						AddConditionalIsDirty();

						OnIsDeletedChanged();
					}

					this.RaisePropertyChanged(() => IsDeleted);
				}	
			}
		}
		#endregion
		#endregion

		#region [Commands]  

		private RelayCommand _viewEpermitCommand;
		public RelayCommand ViewEpermitCommand
		{
			get
			{
				// Created on first access and cached; Cleanup resets the field so a later access
				// builds a new command.
				return _viewEpermitCommand ?? (_viewEpermitCommand = new RelayCommand(ViewEpermit));

			}
		}


		private RelayCommand _deleteEPermitCommand;
		public RelayCommand DeleteEPermitCommand
		{
			get
			{
				return _deleteEPermitCommand ?? (_deleteEPermitCommand = new RelayCommand(DeleteEPermit));

			}
		}


		#endregion

		#region [Functions]  

		/// <summary>
		/// Does nothing when no entity is attached. The parameter carries the permit id from the
		/// entity and this row's ID as the parent, with IsInViewMode set to true.
		/// </summary>
		void ViewEpermit()
        {
            if(Entity != null)
            {
                ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter Parameter = new ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter
                { EPermitId = Entity.EPermitId, ParentId = ID, IsInViewMode = true };

                VMService.ModuleNavigationService.MarineMaintenance.NavigateToEditEPermitDialog(NavigationContext, Parameter);
            }
        }

		void DeleteEPermit()
		{
            // Nothing is unlinked here; the confirmation result arrives later through
            // DeletePermit.
            this.VMService.DialogService.Confirm("Do you want to unlink selected permit?", DeletePermit);
        }


		/// <summary>
		/// Acts only on an explicit true: a null or false result is ignored, as is the case where
		/// no OnDeleted handler was set. The row's own IsDeleted is not touched here.
		/// </summary>
		void DeletePermit(bool? confirmed)
        {
            if(confirmed.HasValue && confirmed.Value && OnDeleted != null)
            {
                OnDeleted(this);
            }
        }


		#endregion

		#region [Life Cycle Methods]  

		/// <summary>
		/// Clears the lazily built commands and the OnDeleted callback before base cleanup, so the
		/// owner's handler is no longer referenced from this row.
		/// </summary>
		public override void Cleanup()
		{
			_viewEpermitCommand = null;
			_deleteEPermitCommand = null;
		    if (OnDeleted != null)
		    {
		        OnDeleted = null;
		    }

			base.Cleanup();
		}

		#endregion

		/// <summary>
		/// These optional hooks are called from the property setters. A Changing hook sees the
		/// incoming value by ref and can replace it, and a Changed hook runs only after a real
		/// change. A call to a hook with no body does nothing.
		/// </summary>
		partial void OnMmaIdChanging(ref System.String value);
		partial void OnMmaIdChanged();
		partial void OnSourceIdChanging(ref System.String value);
		partial void OnSourceIdChanged();
		partial void OnEPermitIdChanging(ref System.String value);
		partial void OnEPermitIdChanged();
		partial void OnAssociationTypeIdChanging(ref System.String value);
		partial void OnAssociationTypeIdChanged();
		partial void OnEPermitNameChanging(ref System.String value);
		partial void OnEPermitNameChanged();
		partial void OnEpermitStatusChanging(ref System.String value);
		partial void OnEpermitStatusChanged();
		partial void OnIsDeletedChanging(ref System.Boolean value);
		partial void OnIsDeletedChanged();
	}
}
