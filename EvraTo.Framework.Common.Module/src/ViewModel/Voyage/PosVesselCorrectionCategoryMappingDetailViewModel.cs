/*
 * Wraps one correction category mapping detail entity as a bindable tree node, building a child
 * view model for each entity in its ChildCategories list so the category hierarchy is mirrored as
 * nested SpecialisedObservableCollection instances. Each node's IsApplicableForVessel acts as a
 * check state. Pushing a value down sets every descendant and marks it dirty. Changes reported by
 * a child recompute the parent from its children and travel upward through the
 * ChildItemSelectionChanged delegate that each parent installs on its children.
 * SetParentCheckState offers a separate tri-state roll-up, and dirty tracking, start-marking and
 * cleanup are likewise applied recursively across the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class PosVesselCorrectionCategoryMappingDetailViewModel : BaseEntityWrapper<PosVesselCorrectionCategoryMappingDetail>
	{
		/// <summary>
		/// Wraps an existing entity; InitialiseChildCategories runs after OnCreated and recursively
		/// builds view models for the whole subtree beneath it.
		/// </summary>
		public PosVesselCorrectionCategoryMappingDetailViewModel(PosVesselCorrectionCategoryMappingDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Invoked at the end of OnChildSelectionChanged and OnSelectedChanged, after the parent
		/// has been notified; Cleanup sets it to null.
		/// </summary>
		public Action RaiseExternalChanges;
		/// <summary>
		/// Assigned by the parent in InitialiseChildCategories to the parent's
		/// OnChildSelectionChanged, so invoking it hands control one level up the tree; it stays
		/// null on a root.
		/// </summary>
		public Action ChildItemSelectionChanged;
		/// <summary>
		/// Set to true once the entity arrived with a non-null ChildCategories list, even an empty
		/// one; recursive walks use it to decide whether to descend.
		/// </summary>
		private bool _isChildAvailable;
		public bool IsChildAvailable
		{
			get 
			{
				return _isChildAvailable;
			}
			set
			{
				Set(() => IsChildAvailable, ref _isChildAvailable, value);
			}
		}
		/// <summary>
		/// Back-reference set by the parent when it creates this node; SetParentCheckState follows
		/// it up to the root.
		/// </summary>
		private PosVesselCorrectionCategoryMappingDetailViewModel _parentItem;
		public PosVesselCorrectionCategoryMappingDetailViewModel ParentItem
		{
			get 
			{
				return _parentItem;
			}
			set
			{
				Set(() => ParentItem, ref _parentItem, value);
			}
		}
		private SpecialisedObservableCollection<PosVesselCorrectionCategoryMappingDetailViewModel> _childCategoriesCollection;
		public SpecialisedObservableCollection<PosVesselCorrectionCategoryMappingDetailViewModel> ChildCategoriesCollection
		{
			get 
			{
				return _childCategoriesCollection;
			}
			set
			{
				Set(() => ChildCategoriesCollection, ref _childCategoriesCollection, value);
			}
		}
		private bool _isActivitySelected;
		public bool IsActivitySelected
		{
			get 
			{
				return _isActivitySelected;
			}
			set
			{
				Set(() => IsActivitySelected, ref _isActivitySelected, value);
			}
		}
		public string PlkId  
		{ 
			get { return Entity == null ? default(string) : Entity.PlkId; }
			// Same pattern as every entity-backed setter below. With no entity the value is
			// dropped and nothing is raised. The Changing hook may rewrite the value, and the
			// entity is written and dirtied only when the result differs, yet PropertyChanged is
			// raised even for an unchanged value.
			set 
			{
				if (Entity != null)
				{
				OnPlkIdChanging(ref value);    
				if (!Equals(Entity.PlkId, value))
				{
					Entity.PlkId = value;
					AddConditionalIsDirty();
					OnPlkIdChanged();
				}
				RaisePropertyChanged(() => PlkId);
				}
			}
		}
		public string LookupCode  
		{ 
			get { return Entity == null ? default(string) : Entity.LookupCode; }
			set 
			{
				if (Entity != null)
				{
				OnLookupCodeChanging(ref value);    
				if (!Equals(Entity.LookupCode, value))
				{
					Entity.LookupCode = value;
					AddConditionalIsDirty();
					OnLookupCodeChanged();
				}
				RaisePropertyChanged(() => LookupCode);
				}
			}
		}
		public string Name  
		{ 
			get { return Entity == null ? default(string) : Entity.Name; }
			set 
			{
				if (Entity != null)
				{
				OnNameChanging(ref value);    
				if (!Equals(Entity.Name, value))
				{
					Entity.Name = value;
					AddConditionalIsDirty();
					OnNameChanged();
				}
				RaisePropertyChanged(() => Name);
				}
			}
		}
		public string Description  
		{ 
			get { return Entity == null ? default(string) : Entity.Description; }
			set 
			{
				if (Entity != null)
				{
				OnDescriptionChanging(ref value);    
				if (!Equals(Entity.Description, value))
				{
					Entity.Description = value;
					AddConditionalIsDirty();
					OnDescriptionChanged();
				}
				RaisePropertyChanged(() => Description);
				}
			}
		}
		public int? SortIndex  
		{ 
			get { return Entity == null ? default(int?) : Entity.SortIndex; }
			set 
			{
				if (Entity != null)
				{
				OnSortIndexChanging(ref value);    
				if (!Equals(Entity.SortIndex, value))
				{
					Entity.SortIndex = value;
					AddConditionalIsDirty();
					OnSortIndexChanged();
				}
				RaisePropertyChanged(() => SortIndex);
				}
			}
		}
		public bool? IsApplicableForVessel  
		{ 
			get { return Entity == null ? default(bool?) : Entity.IsApplicableForVessel; }
			set 
			{
				if (Entity != null)
				{
				OnIsApplicableForVesselChanging(ref value);    
				if (!Equals(Entity.IsApplicableForVessel, value))
				{
					Entity.IsApplicableForVessel = value;
					AddConditionalIsDirty();
					OnIsApplicableForVesselChanged();
				}
				RaisePropertyChanged(() => IsApplicableForVessel);
				}
			}
		}
		public string DetailsViewName  
		{ 
			get { return Entity == null ? default(string) : Entity.DetailsViewName; }
			set 
			{
				if (Entity != null)
				{
				OnDetailsViewNameChanging(ref value);    
				if (!Equals(Entity.DetailsViewName, value))
				{
					Entity.DetailsViewName = value;
					AddConditionalIsDirty();
					OnDetailsViewNameChanged();
				}
				RaisePropertyChanged(() => DetailsViewName);
				}
			}
		}
		public string Geometry  
		{ 
			get { return Entity == null ? default(string) : Entity.Geometry; }
			set 
			{
				if (Entity != null)
				{
				OnGeometryChanging(ref value);    
				if (!Equals(Entity.Geometry, value))
				{
					Entity.Geometry = value;
					AddConditionalIsDirty();
					OnGeometryChanged();
				}
				RaisePropertyChanged(() => Geometry);
				}
			}
		}
		public string ParentId  
		{ 
			get { return Entity == null ? default(string) : Entity.ParentId; }
			set 
			{
				if (Entity != null)
				{
				OnParentIdChanging(ref value);    
				if (!Equals(Entity.ParentId, value))
				{
					Entity.ParentId = value;
					AddConditionalIsDirty();
					OnParentIdChanged();
				}
				RaisePropertyChanged(() => ParentId);
				}
			}
		}
		public List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosVesselCorrectionCategoryMappingDetail> ChildCategories  
		{ 
			get { return Entity == null ? default(List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosVesselCorrectionCategoryMappingDetail>) : Entity.ChildCategories; }
			set 
			{
				if (Entity != null)
				{
				OnChildCategoriesChanging(ref value);    
				// Equals compares list references here, so assigning a different list with the
				// same items still counts as a change. Only the entity list is replaced;
				// ChildCategoriesCollection is built from it solely in InitialiseChildCategories.
				if (!Equals(Entity.ChildCategories, value))
				{
					Entity.ChildCategories = value;
					AddConditionalIsDirty();
					OnChildCategoriesChanged();
				}
				RaisePropertyChanged(() => ChildCategories);
				}
			}
		}
		/// <summary>
		/// Creates and wraps a fresh entity, passing true where the other constructor passes false;
		/// child view models are built only if the new entity already holds a ChildCategories list.
		/// </summary>
		public PosVesselCorrectionCategoryMappingDetailViewModel (INavigationContext context, bool isStartMarkingDirty) : base(new PosVesselCorrectionCategoryMappingDetail(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Recomputes this node from its children: it is applicable only when every child converts
		/// to true, and Convert.ToBoolean treats a null child value as false. Example: children
		/// true and null give false; children true and true give true. An empty or missing
		/// collection yields false. The entity is written directly, so this node is not marked
		/// dirty, and then the change is passed to this node's own parent and to
		/// RaiseExternalChanges.
		/// </summary>
		private void OnChildSelectionChanged()
		{
			if (ChildCategoriesCollection != null && ChildCategoriesCollection.Any())
			{
				Entity.IsApplicableForVessel = !ChildCategoriesCollection.Any(x => !Convert.ToBoolean(x.IsApplicableForVessel));
			}
			else
			{
				Entity.IsApplicableForVessel = false;
			}
			RaisePropertyChanged(() => IsApplicableForVessel);
			if (ChildItemSelectionChanged != null)
			{
				ChildItemSelectionChanged();
			}
			if (RaiseExternalChanges != null)
			{
				RaiseExternalChanges();
			}
		}
		/// <summary>
		/// Pushes this node's value down to every descendant, with null taken as false, through
		/// UpdateSelectedItemStatus. That method dirties each child but fires none of its
		/// callbacks, so the update never bounces back up through OnChildSelectionChanged. The
		/// parent and external listeners are notified once afterwards.
		/// </summary>
		private void OnSelectedChanged()
		{
			if (ChildCategoriesCollection != null && ChildCategoriesCollection.Any())
			{
				foreach (var childItem in ChildCategoriesCollection)
				{
					if (childItem.IsChildAvailable)
					{
						childItem.UpdateSelectedItemStatus(Convert.ToBoolean(IsApplicableForVessel));
						UpdateChildItemsCheckedStatus(childItem.ChildCategoriesCollection, Convert.ToBoolean(IsApplicableForVessel));
					}
					else
					{
						childItem.UpdateSelectedItemStatus(Convert.ToBoolean(IsApplicableForVessel));
					}
				}
			}
			if (ChildItemSelectionChanged != null)
			{
				ChildItemSelectionChanged();
			}
			if (RaiseExternalChanges != null)
			{
				RaiseExternalChanges();
			}
		}
		/// <summary>
		/// Walks upward from parentRef, setting each ancestor to false when all its children are
		/// false, true when all are true, and null otherwise. A null child fails both tests, so it
		/// makes the parent null. Example: children true and false give null, and a grandparent
		/// holding that null node plus a true child also becomes null. An empty collection
		/// satisfies All and gives false.
		/// </summary>
		public void SetParentCheckState(PosVesselCorrectionCategoryMappingDetailViewModel parentRef)
		{
			if (parentRef != null)
			{
				if (parentRef.ChildCategoriesCollection != null)
				{
					if (parentRef.ChildCategoriesCollection.All(x => x.IsApplicableForVessel == false))
					{
						parentRef.UpdateIsCheckedInternally(false);
					}
					else if (parentRef.ChildCategoriesCollection.All(x => x.IsApplicableForVessel == true))
					{
						parentRef.UpdateIsCheckedInternally(true);
					}
					else
					{
						parentRef.UpdateIsCheckedInternally(null);
					}
				}
				if (parentRef.ParentItem != null)
				{
					SetParentCheckState(parentRef.ParentItem);
				}
			}
		}
		/// <summary>
		/// Writes without dirty marking and without the Changing and Changed hooks that the
		/// property setter runs; SetParentCheckState uses it for derived parent states.
		/// </summary>
		public void UpdateIsCheckedInternally(bool? value)
		{
			Entity.IsApplicableForVessel = value;
			RaisePropertyChanged(() => IsApplicableForVessel);
		}
		private void UpdateChildItemsCheckedStatus(SpecialisedObservableCollection<PosVesselCorrectionCategoryMappingDetailViewModel> childItems, bool isChecked)
		{
			foreach (var childItem in childItems)
			{
				if (childItem.IsChildAvailable)
				{
					childItem.UpdateSelectedItemStatus(isChecked);
					UpdateChildItemsCheckedStatus(childItem.ChildCategoriesCollection, isChecked);
				}
				else
				{
					childItem.UpdateSelectedItemStatus(isChecked);
				}
			}
		}
		/// <summary>
		/// Unlike UpdateIsCheckedInternally, this marks the node dirty, so values pushed down from
		/// a parent are seen by IsCollectionDirty.
		/// </summary>
		public void UpdateSelectedItemStatus(bool status)
		{
			Entity.IsApplicableForVessel = status;
			AddConditionalIsDirty();
			RaisePropertyChanged(() => IsApplicableForVessel);
		}
		public void SetCollectionStartMarkDirty()
		{
			base.SetStartMarkDirty();
			// Tests the entity list but iterates ChildCategoriesCollection; the two line up
			// because the collection is built whenever the list was present at construction.
			if (ChildCategories != null)
			{
				ChildCategoriesCollection.ForEach(child =>
				{
					child.SetCollectionStartMarkDirty();
				}
				); 
			}
		}
		public bool IsCollectionDirty()
		{
			// A node counts as dirty while its dirty count is positive.
			bool IsDirty = (IsDirtyCount > 0); 
			if (ChildCategories != null)
			{
				ChildCategoriesCollection.ForEach(child =>
				{
					// The OR short-circuits, so once any node is found dirty the remaining
					// children are not queried.
					IsDirty = IsDirty || child.IsCollectionDirty();
				}); 
			}
			return IsDirty;
		}
		/// <summary>
		/// Clears dirt recursively through every child, including clean children with dirty
		/// descendants.
		/// </summary>
		public void ClearIsCollectionDirty()
		{            
			if (IsDirty)
				ClearIsDirty();
			// Guards on IsChildAvailable rather than ChildCategories, unlike the two methods
			// above.
			if (IsChildAvailable && ChildCategoriesCollection != null)
			{
				ChildCategoriesCollection.ForEach(child =>
				{
					child.ClearIsCollectionDirty();
				}
				);
			}
		}
		private void OnInitialised()
		{
			InitialiseChildCategories();
		}
		private void InitialiseChildCategories()
		{
			if (ChildCategories != null)
			{
				IsChildAvailable = true;

				// Children get isStartMarkingDirty false, and each one builds its own subtree in
				// its constructor; the delegate and ParentItem are set in the initializer, after
				// that child's constructor has finished.
				ChildCategoriesCollection = new SpecialisedObservableCollection<PosVesselCorrectionCategoryMappingDetailViewModel>(NavigationContext, ChildCategories.Select(x => new PosVesselCorrectionCategoryMappingDetailViewModel(x, NavigationContext, false) {ChildItemSelectionChanged = OnChildSelectionChanged, ParentItem = this }));
			}
		}
		public override void Cleanup()
		{
			// Both delegates are nulled before the children are torn down.
			RaiseExternalChanges = null;
			ChildItemSelectionChanged = null;
			// Children are cleaned up, the collection is emptied and the backing field is nulled
			// directly, so no PropertyChanged is raised for ChildCategoriesCollection.
			if (_childCategoriesCollection != null)
			{ 
				_childCategoriesCollection.CleanupItems();
				_childCategoriesCollection.Cleanup();
				_childCategoriesCollection.Clear();
				_childCategoriesCollection = null;
			}
			base.Cleanup();
		}

		/// <summary>
		/// Any of these partial hooks left without an implementation are removed along with their
		/// calls; the Changing hooks take the value by ref, so they can replace it before the
		/// comparison in the setter.
		/// </summary>
		partial void OnPlkIdChanging(ref string value);
		partial void OnPlkIdChanged();
		partial void OnLookupCodeChanging(ref string value);
		partial void OnLookupCodeChanged();
		partial void OnNameChanging(ref string value);
		partial void OnNameChanged();
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnSortIndexChanging(ref int? value);
		partial void OnSortIndexChanged();
		partial void OnIsApplicableForVesselChanging(ref bool? value);
		partial void OnIsApplicableForVesselChanged();
		partial void OnDetailsViewNameChanging(ref string value);
		partial void OnDetailsViewNameChanged();
		partial void OnGeometryChanging(ref string value);
		partial void OnGeometryChanged();
		partial void OnParentIdChanging(ref string value);
		partial void OnParentIdChanged();
		partial void OnChildCategoriesChanging(ref List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosVesselCorrectionCategoryMappingDetail> value);
		partial void OnChildCategoriesChanged();
	}
}
