/*
 * Wraps a VesselOfficeTypeEntity for binding and exposes three of its string fields as properties
 * that write through to the entity. Each setter runs a Changing hook that may rewrite the value.
 * It stores the value and marks the wrapper dirty only when the value differs, then runs a Changed
 * hook and raises a change notification. With no entity, getters return null and setters do
 * nothing. Constructors either wrap a given entity or create a new one, calling OnCreated only for
 * a new one and then OnInitialised.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    public partial class VesselOfficeTypeEntityViewModel : BaseEntityWrapper<VesselOfficeTypeEntity> {
		/// <summary>
		/// RaiseSelectionChange is invoked only when Set reports an actual change, and only if a
		/// handler is assigned.
		/// </summary>
		public bool IsSelected {
			get { return _isSelected; }
			set { if ( Set(() => IsSelected, ref _isSelected, value)) {
			if (RaiseSelectionChange != null){
				RaiseSelectionChange();
			} } }
		}
		
		#region Properties
		
		public string UpdatedBy { get { return Entity != null ? Entity.VotUpdateBy : default(string); }
			set {
				if (Entity != null) {
					OnVotUpdateByChanging(ref value);
					// PropertyChanged is raised even when the value is unchanged, but AddIsDirty
					// and the Changed hook run only on a real difference; for example, setting "A"
					// over "A" leaves the dirty state alone.
					if (!object.Equals(Entity.VotUpdateBy, value)) {
						Entity.VotUpdateBy = value;
						AddIsDirty();
						OnVotUpdateByChanged();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}
		
		public string VotDesc { get { return Entity != null ? Entity.VotDesc : default(string); }
			set {
				if (Entity != null) {
					OnVotDescChanging(ref value);
					if (!object.Equals(Entity.VotDesc, value)) {
						Entity.VotDesc = value;
						AddIsDirty();
						OnVotDescChanged();
					}
					RaisePropertyChanged(() => VotDesc);
				}
			}
		}
		
		public string VotId { get { return Entity != null ? Entity.VotId : default(string); }
			set {
				if (Entity != null) {
					OnVotIdChanging(ref value);
					if (!object.Equals(Entity.VotId, value)) {
						Entity.VotId = value;
						AddIsDirty();
						OnVotIdChanged();
					}
					RaisePropertyChanged(() => VotId);
				}
			}
		}
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Wraps an existing entity; the third base argument is false here and true in the
		/// new-entity constructor.
		/// </summary>
		public VesselOfficeTypeEntityViewModel(VesselOfficeTypeEntity entity, INavigationContext context)
			: base(entity, context, false, true) {
			OnInitialised();
		}
		
		public VesselOfficeTypeEntityViewModel(INavigationContext context)
			: base(new VesselOfficeTypeEntity(), context, true, true) {
			OnCreated();
			OnInitialised();	
		}
		/// <summary>
		/// Runs neither hook and supplies no entity to the base constructor.
		/// </summary>
		public VesselOfficeTypeEntityViewModel() { }
		
		#endregion
		#region ModelExtensions
		
		#region OnCreated
		
		public void OnCreated()
        {
        }
		
		#endregion
		
		#region OnInitialised
		
		public void OnInitialised()
        {
        }
		
		#endregion
		
		#region VotUpdateBy
		
		/// <summary>
		/// The hooks are empty; a Changing body may assign to value to change what the setter
		/// compares and stores.
		/// </summary>
		private void OnVotUpdateByChanging(ref string value)
        {
        }
		
        private void OnVotUpdateByChanged()
        {
        }
		
		#endregion
		
		#region VotUpdatedOn
		
		private void OnVotUpdatedOnChanging(ref DateTime value)
        {
        }
		
        private void OnVotUpdatedOnChanged()
        {
        }
		
		#endregion
		
		#region VotDeleted
		
		private void OnVotDeletedChanged()
        {
        }
		
		private void OnVotDeletedChanging(ref bool value)
        {
        }
		
        private void OnVotDeletedChanging(ref bool? value)
        {
        }
		
		#endregion
		
		#region VotDesc
		
		private void OnVotDescChanged()
        {
        }
		
		private void OnVotDescChanging(ref string value)
        {
        }
		
		#endregion
		
		#region VotPrimary
		
		private void OnVotPrimaryChanged()
        {
        }
		
		private void OnVotPrimaryChanging(ref bool? value)
        {
        }
		
		#endregion
		
		#region VotId
		
		private void OnVotIdChanged()
        {
        }
		
		private void OnVotIdChanging(ref string value)
        {
        }
		
		#endregion
		
		#region VosId
		
		private void OnVosIdChanged()
        {
        }
		
		private void OnVosIdChanging(ref string value)
        {
        }
		
		#endregion
		
		#region VotSequence
		
		private void OnVotSequenceChanged()
        {
        }
		
		private void OnVotSequenceChanging(ref int? value)
        {
        }
		
		#endregion
		
		#endregion
    }
}
