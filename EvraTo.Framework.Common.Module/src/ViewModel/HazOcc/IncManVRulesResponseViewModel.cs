/*
 * Wraps an IncManVRulesResponse rule row for binding, passing every property through to Entity
 * with the same guarded setter pattern. Changing IsChecked is the one edit reported outward: its
 * setter calls the public OnIsCheckedChanged defined in this class, which invokes
 * RaiseExternalChange so the owner can react. The other properties only raise PropertyChanged and
 * call their optional hooks.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
	public partial class IncManVRulesResponseViewModel : BaseEntityWrapper<IncManVRulesResponse>
    {
		/// <summary>
		/// Wraps an existing entity, and isStartMarkingDirty defaults to true. The OnCreated and
		/// OnInitialised hooks are not run on this path.
		/// </summary>
		public IncManVRulesResponseViewModel(IncManVRulesResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
			: base(entity, context, false, isStartMarkingDirty)
		{
		}



		#region [Constructor]'s
		/// <summary>
		/// Starts from a new empty IncManVRulesResponse and runs OnCreated and OnInitialised after
		/// base setup.
		/// </summary>
		public IncManVRulesResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
			: base(new IncManVRulesResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion


		/// <summary>
		/// Set by the owner. OnIsCheckedChanged calls it after each real change to IsChecked and
		/// skips it while it is null.
		/// </summary>
		public Action RaiseExternalChange;

		#region [Properties]'s

		#region [Properties]

		/// <summary>
		/// Sets and get the VrzId for the viewmodel
		/// </summary>
		public System.String VrzId
		{
			get { return (this.Entity == null ? null : this.Entity.VrzId); }

			set
			{	
				// With no entity the assignment is ignored. Otherwise OnVrzIdChanging can rewrite
				// the value by ref, and the entity is written and marked dirty only when
				// Object.Equals reports a difference. PropertyChanged is raised either way.
				if (this.Entity != null)
				{
					OnVrzIdChanging(ref value);
					if (!Object.Equals( this.Entity.VrzId, value ))
					{ 
						this.Entity.VrzId = value;
						AddConditionalIsDirty();

						OnVrzIdChanged();
					}

					this.RaisePropertyChanged(() => VrzId);
				}	
			}
		}
		/// <summary>
		/// Sets and get the Description for the viewmodel
		/// </summary>
		public System.String Description
		{
			get { return (this.Entity == null ? null : this.Entity.Description); }

			set
			{	
				if (this.Entity != null)
				{
					OnDescriptionChanging(ref value);
					if (!Object.Equals( this.Entity.Description, value ))
					{ 
						this.Entity.Description = value;
						AddConditionalIsDirty();

						OnDescriptionChanged();
					}

					this.RaisePropertyChanged(() => Description);
				}	
			}
		}
		/// <summary>
		/// Sets and get the Name for the viewmodel
		/// </summary>
		public System.String Name
		{
			get { return (this.Entity == null ? null : this.Entity.Name); }

			set
			{	
				if (this.Entity != null)
				{
					OnNameChanging(ref value);
					if (!Object.Equals( this.Entity.Name, value ))
					{ 
						this.Entity.Name = value;
						AddConditionalIsDirty();

						OnNameChanged();
					}

					this.RaisePropertyChanged(() => Name);
				}	
			}
		}
		/// <summary>
		/// Sets and get the IconUrl for the viewmodel
		/// </summary>
		public System.String IconUrl
		{
			get { return (this.Entity == null ? null : this.Entity.IconUrl); }

			set
			{	
				if (this.Entity != null)
				{
					OnIconUrlChanging(ref value);
					if (!Object.Equals( this.Entity.IconUrl, value ))
					{ 
						this.Entity.IconUrl = value;
						AddConditionalIsDirty();

						OnIconUrlChanged();
					}

					this.RaisePropertyChanged(() => IconUrl);
				}	
			}
		}
		/// <summary>
		/// Sets and get the IsCancelled for the viewmodel
		/// </summary>
		public System.Boolean IsCancelled
		{
			// Reads false when no entity is attached.
			get { return (this.Entity == null ? false : this.Entity.IsCancelled); }

			set
			{	
				if (this.Entity != null)
				{
					OnIsCancelledChanging(ref value);
					if (!Object.Equals( this.Entity.IsCancelled, value ))
					{ 
						this.Entity.IsCancelled = value;
						AddConditionalIsDirty();

						OnIsCancelledChanged();
					}

					this.RaisePropertyChanged(() => IsCancelled);
				}	
			}
		}
		/// <summary>
		/// Sets and get the IsChecked for the viewmodel
		/// </summary>
		public System.Boolean IsChecked
		{
			get { return (this.Entity == null ? false : this.Entity.IsChecked); }

			set
			{	
				if (this.Entity != null)
				{
					OnIsCheckedChanging(ref value);
					// Setting the same boolean again skips the write, the dirty mark and the
					// external notification, but still raises PropertyChanged.
					if (!Object.Equals( this.Entity.IsChecked, value ))
					{ 
						this.Entity.IsChecked = value;
						AddConditionalIsDirty();

						// Resolves to the public OnIsCheckedChanged below, so each real change to
						// IsChecked is forwarded to RaiseExternalChange.
						OnIsCheckedChanged();
					}

					this.RaisePropertyChanged(() => IsChecked);
				}	
			}
		}
		/// <summary>
		/// Sets and get the SmvId for the viewmodel
		/// </summary>
		public System.String SmvId
		{
			get { return (this.Entity == null ? null : this.Entity.SmvId); }

			set
			{	
				if (this.Entity != null)
				{
					OnSmvIdChanging(ref value);
					if (!Object.Equals( this.Entity.SmvId, value ))
					{ 
						this.Entity.SmvId = value;
						AddConditionalIsDirty();

						OnSmvIdChanged();
					}

					this.RaisePropertyChanged(() => SmvId);
				}	
			}
		}
		#endregion
		#endregion

		#region [Functions]

		/// <summary>
		/// Runs after Entity.IsChecked has been updated and marked dirty, so a RaiseExternalChange
		/// handler that reads IsChecked sees the new value.
		/// </summary>
		public void OnIsCheckedChanged()
        {
            if (RaiseExternalChange != null)
            {
				RaiseExternalChange();
            }
        }
		#endregion



		/// <summary>
		/// These are optional hooks, and a call to one without a body does nothing.
		/// OnIsCheckedChanged has no partial declaration here because the method above supplies it.
		/// </summary>
		partial void OnVrzIdChanging(ref System.String value);
		partial void OnVrzIdChanged();
		partial void OnDescriptionChanging(ref System.String value);
		partial void OnDescriptionChanged();
		partial void OnNameChanging(ref System.String value);
		partial void OnNameChanged();
		partial void OnIconUrlChanging(ref System.String value);
		partial void OnIconUrlChanged();
		partial void OnIsCancelledChanging(ref System.Boolean value);
		partial void OnIsCancelledChanged();
		partial void OnIsCheckedChanging(ref System.Boolean value);
		partial void OnSmvIdChanging(ref System.String value);
		partial void OnSmvIdChanged();
	}
}
