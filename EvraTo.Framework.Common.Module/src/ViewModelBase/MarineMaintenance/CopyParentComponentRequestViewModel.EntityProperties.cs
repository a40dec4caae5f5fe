/*
 * Exposes the options of a copy request as bindable properties: four copy flags plus the new name,
 * alternate number, PgrId and ReferenceParentPtrId. A real change of any copy flag,
 * NewComponentName or AlternateNumber is reported through ExternalChanges, and a new name first
 * raises OnNameChanged. PgrId and ReferenceParentPtrId only mark the request dirty. Each
 * constructor that takes a context runs OnInitialised, which calls CreateValidations. Cleanup
 * drops both callbacks before the base cleanup.
 */
using System;
using Unity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Services;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Core;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
	/// <summary>
	/// Screen model over a CopyParentComponentRequest. While Entity is null, reads return the type
	/// default and writes are dropped, so nothing here throws before an entity is attached.
	/// </summary>
	public partial class CopyParentComponentRequestViewModel : BaseEntityWrapper<CopyParentComponentRequest>
	{

		public System.Boolean CopyDetails
		{
			get { return Entity != null ? Entity.CopyDetails : default(System.Boolean); }
			set
			{
				if (Entity != null)
				{
					// The hook runs before the comparison and may replace the value by ref, so the
					// stored value is whatever the hook leaves.
					OnCopyDetailsChanging(ref value);
					if (!Object.Equals(Entity.CopyDetails, value))
					{
						Entity.CopyDetails = value;
						AddConditionalIsDirty();
						OnCopyDetailsChanged();
					}
					// Raised even when the value did not change, so a binding whose value a hook
					// replaced is refreshed.
					RaisePropertyChanged(() => CopyDetails);
				}
			}
		}

		/// <summary>
		/// Same write path as CopyDetails; a real change raises ExternalChanges.
		/// </summary>
		public System.Boolean CopySpares
		{
			get { return Entity != null ? Entity.CopySpares : default(System.Boolean); }
			set
			{
				if (Entity != null)
				{
					OnCopySparesChanging(ref value);
					if (!Object.Equals(Entity.CopySpares, value))
					{
						Entity.CopySpares = value;
						AddConditionalIsDirty();
						OnCopySparesChanged();
					}
					RaisePropertyChanged(() => CopySpares);
				}
			}
		}

		/// <summary>
		/// Reads false while no entity is wrapped; a real change raises ExternalChanges.
		/// </summary>
		public System.Boolean CopyMaintenance
		{
			get { return Entity != null ? Entity.CopyMaintenance : default(System.Boolean); }
			set
			{
				if (Entity != null)
				{
					OnCopyMaintenanceChanging(ref value);
					if (!Object.Equals(Entity.CopyMaintenance, value))
					{
						Entity.CopyMaintenance = value;
						AddConditionalIsDirty();
						OnCopyMaintenanceChanged();
					}
					RaisePropertyChanged(() => CopyMaintenance);
				}
			}
		}

		/// <summary>
		/// A real change raises ExternalChanges, like the other three copy flags.
		/// </summary>
		public System.Boolean CopyChildComponents
		{
			get { return Entity != null ? Entity.CopyChildComponents : default(System.Boolean); }
			set
			{
				if (Entity != null)
				{
					OnCopyChildComponentsChanging(ref value);
					if (!Object.Equals(Entity.CopyChildComponents, value))
					{
						Entity.CopyChildComponents = value;
						AddConditionalIsDirty();
						OnCopyChildComponentsChanged();
					}
					RaisePropertyChanged(() => CopyChildComponents);
				}
			}
		}

		/// <summary>
		/// The only property here whose change also raises OnNameChanged, ahead of ExternalChanges.
		/// </summary>
		public System.String NewComponentName
		{
			get { return Entity != null ? Entity.NewComponentName : default(System.String); }
			set
			{
				if (Entity != null)
				{
					OnNewComponentNameChanging(ref value);
					// Strings compare by ordinal value, so a change of letter case alone counts as
					// a change.
					if (!Object.Equals(Entity.NewComponentName, value))
					{
						Entity.NewComponentName = value;
						AddConditionalIsDirty();
						OnNewComponentNameChanged();
					}
					RaisePropertyChanged(() => NewComponentName);
				}
			}
		}

		/// <summary>
		/// A real change raises ExternalChanges only.
		/// </summary>
		public System.String AlternateNumber
		{
			get { return Entity != null ? Entity.AlternateNumber : default(System.String); }
			set
			{
				if (Entity != null)
				{
					OnAlternateNumberChanging(ref value);
					if (!Object.Equals(Entity.AlternateNumber, value))
					{
						Entity.AlternateNumber = value;
						AddConditionalIsDirty();
						OnAlternateNumberChanged();
					}
					RaisePropertyChanged(() => AlternateNumber);
				}
			}
		}

		/// <summary>
		/// A change only marks the request dirty; its changed hook raises nothing.
		/// </summary>
		public System.String PgrId
		{
			get { return Entity != null ? Entity.PgrId : default(System.String); }
			set
			{
				if (Entity != null)
				{
					OnPgrIdChanging(ref value);
					if (!Object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
						OnPgrIdChanged();
					}
					RaisePropertyChanged(() => PgrId);
				}
			}
		}

		/// <summary>
		/// Like PgrId, a change raises no callback.
		/// </summary>
		public System.String ReferenceParentPtrId
		{
			get { return Entity != null ? Entity.ReferenceParentPtrId : default(System.String); }
			set
			{
				if (Entity != null)
				{
					OnReferenceParentPtrIdChanging(ref value);
					if (!Object.Equals(Entity.ReferenceParentPtrId, value))
					{
						Entity.ReferenceParentPtrId = value;
						AddConditionalIsDirty();
						OnReferenceParentPtrIdChanged();
					}
					RaisePropertyChanged(() => ReferenceParentPtrId);
				}
			}
		}

		/// <summary>
		/// Existing entity with dirty marking started.
		/// </summary>
		public CopyParentComponentRequestViewModel(CopyParentComponentRequest entity, INavigationContext context) : this(entity, context, true)
		{
		}
		/// <summary>
		/// Wraps an existing entity. Unlike the new-entity constructor, it passes false as the
		/// third base argument and skips OnCreated.
		/// </summary>
		public CopyParentComponentRequestViewModel(CopyParentComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		/// <summary>
		/// Fresh entity with dirty marking started.
		/// </summary>
		public CopyParentComponentRequestViewModel(INavigationContext context) : this(context, true)
		{
		}

		public CopyParentComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CopyParentComponentRequest(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated is empty, so this path differs from the existing-entity path only in the
			// base arguments.
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Runs neither OnCreated nor OnInitialised, so the blank-name validation is not registered
		/// on this path.
		/// </summary>
		public CopyParentComponentRequestViewModel()
		{
		}

		void OnCreated()
		{

		}
		/// <summary>
		/// Runs once from each constructor that takes a context and sets up validation through
		/// CreateValidations.
		/// </summary>
		void OnInitialised()
		{
			CreateValidations();
		}
		/// <summary>
		/// The changing hooks here leave the value as assigned.
		/// </summary>
		private void OnCopyChildComponentsChanging(ref System.Boolean value)
		{
		}

		private void OnCopyChildComponentsChanged()
		{
			RaiseExternalChanges();
		}

		private void OnCopyMaintenanceChanging(ref System.Boolean value)
		{
		}

		private void OnCopyMaintenanceChanged()
		{
			RaiseExternalChanges();
		}

		private void OnCopySparesChanging(ref System.Boolean value)
		{
		}

		private void OnCopySparesChanged()
		{
			RaiseExternalChanges();
		}

		private void OnCopyDetailsChanging(ref System.Boolean value)
		{
		}

		private void OnCopyDetailsChanged()
		{
			RaiseExternalChanges();
		}

		private void OnNewComponentNameChanging(ref System.String value)
		{
		}

		/// <summary>
		/// OnNameChanged is raised before ExternalChanges, so a name listener runs first.
		/// </summary>
		private void OnNewComponentNameChanged()
		{
			RaiseOnNameChanged();
			RaiseExternalChanges();
		}

		private void OnLastCompletedDateChanging(ref System.DateTime? value)
		{
		}

		private void OnLastCompletedDateChanged()
		{
		}


		/// <summary>
		/// Public, unlike the other hooks, so any caller can invoke it; calling it leaves the value
		/// unchanged.
		/// </summary>
		public void OnAlternateNumberChanging(ref System.String value)
		{
		}
		/// <summary>
		/// Because it is public, a direct call raises ExternalChanges without any change to the
		/// entity.
		/// </summary>
		public void OnAlternateNumberChanged()
		{
			RaiseExternalChanges();
		}

		public void OnReferenceParentPtrIdChanging(ref System.String value)
		{
		}
		/// <summary>
		/// Empty, so a ReferenceParentPtrId change notifies no one beyond PropertyChanged.
		/// </summary>
		public void OnReferenceParentPtrIdChanged()
		{
		}

		public void OnPgrIdChanging(ref System.String value)
		{
		}
		/// <summary>
		/// Empty, like the ReferenceParentPtrId hook.
		/// </summary>
		public void OnPgrIdChanged()
		{
		}

		public override void Cleanup()
		{
			// The callbacks are dropped before base cleanup, so this instance no longer holds or
			// calls its subscribers.
			OnNameChanged = null;
			ExternalChanges = null;
			base.Cleanup();
		}
	}
}
