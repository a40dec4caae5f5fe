/*
 * Wraps a PTOMPPMVesselComponentMappingDetail as one node of an expandable tree. The entity-backed
 * properties store a changed value, call AddConditionalIsDirty and raise PropertyChanged, and they
 * do nothing while Entity is null. Expansion, selection and loaded flags live only in the view
 * model. Children sit in Items, a collection of the same view-model type, so nodes can nest. An
 * owner hooks OnExpandSytemArea and OnIsSelectionChanged to hear when a node opens or its
 * selection flips. Cleanup detaches those callbacks and tears down the child nodes.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class PTOMPPMVesselComponentMappingDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<PTOMPPMVesselComponentMappingDetail>
	{
		#region Declaration

		/// <summary>
		/// Invoked with the node itself only when IsSelected actually changes; null means no
		/// listener.
		/// </summary>
		public Action<PTOMPPMVesselComponentMappingDetailViewModel> OnIsSelectionChanged;
		/// <summary>
		/// Invoked with the node itself only when IsExpanded actually changes.
		/// </summary>
		public Action<PTOMPPMVesselComponentMappingDetailViewModel> OnExpandSytemArea;

		/// <summary>
		/// Child nodes; this stays null until something assigns Items.
		/// </summary>
		private SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> _items;
		private bool _isExpanded;
		private bool _isSelected;
		/// <summary>
		/// A plain flag with change notification; nothing in this class reads it.
		/// </summary>
		private bool _isChildDataLoaded;

		#endregion Declaration

		public PTOMPPMVesselComponentMappingDetailViewModel(PTOMPPMVesselComponentMappingDetail entity, Services.INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		#region Properties

		public string ParentId
		{
			get { return Entity != null ? Entity.ParentId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ParentId, value))
					{
						Entity.ParentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParentId);
				}
			}
		}

		public int CountOfChildren
		{
			get { return Entity != null ? Entity.CountOfChildren : default(int); }
			set
			{
				if (Entity != null)
				{
					// The ints are boxed and compared by value, so setting 3 over 3 does not mark
					// the node dirty.
					if (!object.Equals(Entity.CountOfChildren, value))
					{
						Entity.CountOfChildren = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountOfChildren);
				}
			}
		}

		public string SystemAreaId
		{
			get { return Entity != null ? Entity.SystemAreaId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SystemAreaId, value))
					{
						Entity.SystemAreaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SystemAreaId);
				}
			}
		}

		public string SystemAreaName
		{
			get { return Entity != null ? Entity.SystemAreaName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SystemAreaName, value))
					{
						Entity.SystemAreaName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SystemAreaName);
				}
			}
		}

		public string CategoryId
		{
			get { return Entity != null ? Entity.CategoryId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CategoryId, value))
					{
						Entity.CategoryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CategoryId);
				}
			}
		}

		public string CategoryName
		{
			get { return Entity != null ? Entity.CategoryName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CategoryName, value))
					{
						Entity.CategoryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CategoryName);
				}
			}
		}

		public string PgrId
		{
			get { return Entity != null ? Entity.PgrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PgrId);
				}
			}
		}

		public string TcmId
		{
			get { return Entity != null ? Entity.TcmId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TcmId, value))
					{
						Entity.TcmId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TcmId);
				}
			}
		}

		public string TypeId
		{
			get { return Entity != null ? Entity.TypeId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TypeId, value))
					{
						Entity.TypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TypeId);
				}
			}
		}

		public string TypeName
		{
			get { return Entity != null ? Entity.TypeName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TypeName, value))
					{
						Entity.TypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TypeName);
				}
			}
		}

		public bool HasChilds
		{
			// Derived from CountOfChildren: 0 gives false and 3 gives true. Setting
			// CountOfChildren raises no notice for HasChilds, so bindings to it do not refresh on
			// their own.
			get { return CountOfChildren > 0; }
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				// Set returns true only when the value differs, so the expand callback fires once
				// per real change and not on a repeated assignment.
				if (Set(() => IsExpanded, ref _isExpanded, value))
				{
					if (OnExpandSytemArea != null)
					{
						OnExpandSytemArea(this);
					}
				}
				// Raised on every assignment, changed or not, so a view bound to Items re-reads
				// the children after the expand callback has run.
				RaisePropertyChanged(() => Items);
			}
		}

		public override bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Same change check as IsExpanded; assigning the current value again does nothing.
				if (Set(() => IsSelected, ref _isSelected, value))
				{
					// The node is marked dirty only when a selection listener is attached; with no
					// listener, a selection change leaves the dirty state untouched.
					if (OnIsSelectionChanged != null)
					{
						AddConditionalIsDirty();
						OnIsSelectionChanged(this);
					}
				}
			}
		}

		public bool IsChildDataLoaded
		{
			get { return _isChildDataLoaded; }
			set { Set(() => IsChildDataLoaded, ref _isChildDataLoaded, value); }
		}

		#endregion Properties

		#region Abstract Methods

		public override void Cleanup()
		{
			// Clearing the callbacks releases the references this node holds to whoever
			// subscribed.
			if (OnIsSelectionChanged != null)
			{
				OnIsSelectionChanged = null;
			}

			if (OnExpandSytemArea != null)
			{
				OnExpandSytemArea = null;
			}

			if (Items != null)
			{
				// Child nodes are cleaned up before the collection is emptied and released;
				// setting Items to null also raises a change notice.
				Items.CleanupItems();
				Items.Clear();
				Items = null;
			}

			// Base cleanup runs last, after this node's own state has been released.
			base.Cleanup();
		}
		#endregion Abstract Methods

        public SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> Items
        {
            get { return _items; }
            set
            {
                // There is no equality check, so every assignment, even of the same collection,
                // raises PropertyChanged.
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }
	}
}
