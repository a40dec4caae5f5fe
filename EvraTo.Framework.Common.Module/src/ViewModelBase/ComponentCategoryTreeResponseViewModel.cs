/*
 * Wraps one tree-node response as a bindable node of a system area and component tree, and loads
 * the node's children from remote services when asked. OnInitialised classifies the node by which
 * of its ids are filled in, builds its display name and creates an empty child collection. The
 * parameters constructor then copies context handed down from the parent node. Each Refresh or
 * Load method targets one module's endpoints, fetches once per node unless a refresh is requested,
 * and turns the rows into child nodes through SetChildNodes or directly. It then settles IsLoaded,
 * IsExpanded and IsLoadedOndemand and, in most paths, raises OnChildCategoryComponentLoaded. The
 * functional type, parent component id and top-level system area id travel down one level with
 * each load.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using GalaSoft.MvvmLight.Command;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using EvraTo.Contracts;
	using EvraTo.Contracts.Custom.Catalogue;
	using EvraTo.Contracts.Custom.PlannedMaintenance;
	using EvraTo.DataServices.Shared.Enumerations.Vessel;
	using EvraTo.Framework.Common.Module.ViewModel.Data;
	using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;


	public partial class ComponentCategoryTreeResponseViewModel : BaseEntityWrapper<ComponentCategoryTreeResponse>
	{
		/// <summary>
		/// Reads and writes through the wrapped entity: with no entity the getter gives null and
		/// the setter does nothing. A changed value marks the wrapper dirty through
		/// AddConditionalIsDirty, but PropertyChanged is raised on every set, even when the value
		/// is the same. The other entity-backed properties below follow this pattern.
		/// </summary>
		public int? NumberOfChildren
		{
			get { return Entity?.NumberOfChildren; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.NumberOfChildren, value))
					{
						Entity.NumberOfChildren = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => NumberOfChildren);
				}
			}
		}
		/// <summary>
		/// The entity's own numeric functional area. It is separate from FunctionalAreaType, the
		/// enum value handed down from the parent; the loaders send FunctionalAreaType, not this
		/// value.
		/// </summary>
		public int? FunctionalArea
		{
			get { return Entity?.FunctionalArea; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FunctionalArea, value))
					{
						Entity.FunctionalArea = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => FunctionalArea);
				}
			}
		}

		/// <summary>
		/// When true, a load that returns exactly one child sends a second, narrower request and
		/// keeps that child only if the second request returns rows. It comes from parameters, and
		/// SetChildNodes passes it on to the children it builds.
		/// </summary>
		private bool _isFinalSystemAreaCheckRequired;
		/// <summary>
		/// Set before the remote call in each loader, so a second expand of the same node skips the
		/// call. Only a loader given a refresh flag gets past it.
		/// </summary>
		private bool _isChildLoaded;
		/// <summary>
		/// Passed unchanged from parent to child by every child-building path. It is sent as
		/// FunctionalArea on the check requests and on some main requests.
		/// </summary>
		private SystemAreaFunctionalType? _functionalAreaType;
		private bool _isHdmChildSystemArea;
		private List<AvailableCatalogResponse> _catalogIdList;
		private string _breadCrumb;
		private string _hemId;
		private bool _isSelected;
		private string _parentComponentId;
		private string _topLevelParentName;
		private string _topLevelParentId;

		/// <summary>
		/// Selects the merge branch of SetChildNodes instead of a plain append. SetChildNodes
		/// clears it again after one use.
		/// </summary>
		private bool _isRefreshTreeRequired = false;
		/// <summary>
		/// Backing store for ChildCategoryComponent. OnInitialised creates it, PMS system area
		/// loading recreates it if it is null, and Cleanup sets it to null.
		/// </summary>
		private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _childCategoryComponent;

		/// <summary>
		/// Copied from parameters. Only SetChildNodes passes it on to children.
		/// </summary>
		private bool _isComponentView = false;

		/// <summary>
		/// Starts true, and each loader sets it true again when it finishes, including the early
		/// return for a linked PMS node.
		/// </summary>
		private bool _isExpanded = true;

		/// <summary>
		/// Starts true and stays true until a load leaves the child collection empty.
		/// </summary>
		private bool _isLoaded = true;

		/// <summary>
		/// Invoked through RaiseOnChildCategoryComponentLoaded when a load ends. As a public field,
		/// subscribers assign or combine delegates on it directly, and Cleanup drops them.
		/// </summary>
		public Action OnChildCategoryComponentLoaded;

		/// <summary>
		/// SetChildNodes adds this delegate to each child that has neither a ComponentId nor a
		/// ParentId.
		/// </summary>
		public Action<ComponentCategoryTreeResponseViewModel> OnIsExpandChanged;

		/// <summary>
		/// True while a loader is running: set when it starts and cleared when it ends.
		/// </summary>
		private bool _isLoadedOndemand = false;

		private bool _isComponent;

		private bool _isLastComponent;

		private bool _isVessel;

		private bool _isParentSystemArea;

		private bool _isChildSystemArea;
		/// <summary>
		/// Recomputed by CheckIsHdmChildSystemArea. SetChildNodes reads it to choose the
		/// ParentComponentId handed to children.
		/// </summary>
		private bool _canAddComponent;

		private bool _isTopLevelSystemArea;

		/// <summary>
		/// Taken from the parent's ParentSystemAreaId. Children get it back unchanged, unless this
		/// node has neither a ComponentId nor a top-level id; in that case they get this node's
		/// CategoryId.
		/// </summary>
		private string _topLevelSystemAreaId;
		private string _hdmParentComponentId;
		private string _alternateSystemAreaName;
		/// <summary>
		/// Set from PmsPtrId in OnInitialised. A node with this flag set does not load in
		/// RefreshHDMComponentSystemAreaTree.
		/// </summary>
		private bool _isLinkedPmsComponent;
		/// <summary>
		/// Both Belvito flags are turned on together when the entity has a BelvitoCategoryId.
		/// Otherwise they keep their false defaults.
		/// </summary>
		private bool _isBelvitoCatalogAvailable;
		private bool _showBelvitoCatalogAvailableIcon;
		private bool _isRootNode;

		/// <summary>
		/// Wraps an existing response. The base validates on each property change and starts dirty
		/// tracking as isStartMarkingDirty says. OnInitialised then classifies the node and gives
		/// it an empty child collection.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel(ComponentCategoryTreeResponse entity, INavigationContext context, bool isStartMarkingDirty) :
			base(entity, context, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Builds a node around a new response marked as new. If that response carries no ids,
		/// OnInitialised makes it the vessel node.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
			base(new ComponentCategoryTreeResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Skips OnInitialised, so no classification flag is set, AlternateSystemAreaName stays
		/// null and ChildCategoryComponent stays null until something assigns it. The null checks
		/// on the collection throughout the loaders allow for this.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel()
		{
		}

		/// <summary>
		/// Sets one classification flag, from the first rule that matches. All three ids blank
		/// gives the vessel node; a SyaId gives a top-level system area. A ComponentId gives a
		/// child system area when ParentId is blank, otherwise a component or a last component. A
		/// CategoryId alone gives a parent system area or a top-level one. Blank means null, empty
		/// or whitespace, so an id of only spaces counts as missing.
		/// </summary>
		private void OnInitialised()
		{
			if (string.IsNullOrWhiteSpace(SyaId) && string.IsNullOrWhiteSpace(CategoryId) && string.IsNullOrWhiteSpace(ComponentId))
			{
				IsVessel = true;
			}
			else if (!string.IsNullOrWhiteSpace(SyaId))
			{
				// SyaId takes priority: a response carrying both a SyaId and a ComponentId is
				// still classed as a top-level system area.
				IsTopLevelSystemArea = true;
			}
			else if (!string.IsNullOrWhiteSpace(ComponentId))
			{
				if (string.IsNullOrWhiteSpace(ParentId))//system area level
				{
					IsChildSystemArea = true;
				}
				else
				{
					// With a parent, HasChild decides the kind. Example: ComponentId "C7",
					// ParentId "C3", HasChild false gives IsLastComponent; with HasChild true it
					// gives IsComponent. CheckIsHdmChildSystemArea treats both kinds alike.
					if (HasChild)
					{
						IsComponent = true;
					}
					else
					{
						IsLastComponent = true;
					}
				}
			}
			else if (!string.IsNullOrWhiteSpace(CategoryId))
			{
				// A node with only a category becomes a parent system area when it has children.
				// Without children it gets the same top-level flag that a SyaId gives.
				if (HasChild)
				{
					IsParentSystemArea = true;
				}
				else
				{
					IsTopLevelSystemArea = true;
				}
			}

			// Example: Code "AB" and Name "Pump" give "AB - Pump". A blank Code gives just "Pump",
			// and a null Name then gives null.
			if (!string.IsNullOrWhiteSpace(Code))
			{
				AlternateSystemAreaName = Code + " - " + Name;
			}
			else
			{
				AlternateSystemAreaName = Name;
			}

			// Writes the field and raises the change by hand, which has the same effect as the
			// IsLinkedPmsComponent setter. The value is computed only here, so a later change to
			// PmsPtrId does not update it.
			_isLinkedPmsComponent = !string.IsNullOrWhiteSpace(PmsPtrId);
			RaisePropertyChanged(() => IsLinkedPmsComponent);

			if (!string.IsNullOrWhiteSpace(BelvitoCategoryId))
			{
				IsBelvitoCatalogAvailable = true;
				_showBelvitoCatalogAvailableIcon = true;
				RaisePropertyChanged(() => ShowBelvitoCatalogAvailableIcon);
			}

			// Created last, so the classification above runs while the node has no children. The
			// parameters constructor then reads this empty collection in
			// CheckIsHdmChildSystemArea.
			ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
		}

		/// <summary>
		/// Runs the three-argument constructor first, OnInitialised included, and then copies the
		/// parent's context. The parent's ParentSystemAreaId becomes this node's
		/// TopLevelSystemAreaId, and the functional type and check flag are stored for this node's
		/// own loads. With null parameters, only shouldAccessApi is stored.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel(ComponentCategoryTreeResponse entity, INavigationContext context, ComponentCategoryTreeParameters parameters, bool isStartMarkingDirty = true, bool shouldAccessApi = true) : this(entity, context, isStartMarkingDirty)
		{
			_shouldAccessApi = shouldAccessApi;
			if (parameters != null)
			{
				ParentComponentId = parameters.ParentComponentId;
				_isComponentView = parameters.IsComponentView;
				TopLevelSystemAreaId = parameters.ParentSystemAreaId;
				// The top-level parent name and id are taken only while no name is set.
				// TopLevelParentId is filled from ParentComponentId, not from a separate id.
				if (string.IsNullOrWhiteSpace(TopLevelParentName))
				{
					TopLevelParentName = parameters.TopLevelParentName;
					TopLevelParentId = parameters.ParentComponentId;
				}

				_functionalAreaType = parameters.FunctionalAreaType;
				_isFinalSystemAreaCheckRequired = parameters.IsFinalSystemAreaCheckRequired;
			}

			// The collection is still empty at this point, so All passes. CanAddComponent
			// therefore comes out true exactly when the node is a child, parent or top-level
			// system area.
			CheckIsHdmChildSystemArea();
		}

		/// <summary>
		/// Loads one node's children for the HDM component tree. It calls the master endpoint when
		/// showMasterTree is set and the vessel endpoint otherwise. The call runs once per node
		/// unless refresh is true; then the current children are cleared and loaded again.
		/// </summary>
		public async Task RefreshHDMComponentSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree = false, bool useTreeWithComponentHierarchy = false, bool refresh = false)
		{
			// A node with a PMS pointer never fetches. It is shown expanded with IsLoaded false,
			// and it takes no busy count and raises no loaded event.
			if (IsLinkedPmsComponent)
			{
				IsLoaded = false;
				IsExpanded = true;
				IsLoadedOndemand = false;
				return;
			}

			// Every AddIsBusy in this method is paired with the RemoveIsBusy near the end, or with
			// the one before a failed call's error is rethrown. Early returns must keep that pairing.
			AddIsBusy();
			// IsLoaded is held true while the load runs; only an empty collection at the end turns
			// it off.
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || refresh)
			{
				// Clearing before the call means a refresh that returns nothing leaves the node
				// empty instead of showing the old children.
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				// The flag is set before the call, so a cancelled or failed call still counts as
				// loaded. A later call without refresh does not try again.
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				// FunctionalArea is fixed to ReplacementItems for this tree, whatever the node's
				// own FunctionalAreaType is.
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					FunctionalArea = SystemAreaFunctionalType.ReplacementItems,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				// Example of the id choice: ComponentId "C2" with ParentComponentId "C1" sends
				// ComponentId "C1" with IsComponentClick true. A node with only ParentComponentId
				// "C1" sends "C1" without setting IsComponentClick.
				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHDMMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHDMVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					// Any failure other than cancellation releases the busy count before the
					// exception leaves the method. Cancellation is swallowed instead, leaving
					// childComponents null.
					RemoveIsBusy();
					throw;
				}

				// A null or empty result skips child creation and drops through to the end steps,
				// which still raise the loaded event.
				if (childComponents != null && childComponents.Any())
				{
					// Example: with the check flag set and one row returned, a second request is
					// built from CategoryId, the vessel and FunctionalAreaType, without SyaId or
					// the parent component override. If that request returns nothing or is
					// cancelled, the single row is dropped. Two or more rows skip the check.
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						// Unlike the main request, this one sends the node's own functional type
						// rather than ReplacementItems.
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = vesselId,
							FunctionalArea = _functionalAreaType
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (showMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetHDMMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetHDMVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							// The rows added are still the first response; the check result only
							// decides whether they are shown.
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				// Reached when the collection is empty: after an empty reply, a cancelled call or
				// a rejected single row. Children loaded by an earlier call keep IsLoaded true.
				IsLoaded = false;
			}

			// These end steps run on every path that does not throw, whether or not a call was
			// made. An already loaded node therefore raises the loaded event again on each call.
			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Loads only the system area children for the HDM tree, through the JSA system area
		/// endpoints (master or vessel). Children are built inline instead of through
		/// SetChildNodes. They get only the functional type, parent component id and system area
		/// id, with no expand wiring and no CanAddComponent update.
		/// </summary>
		public async Task RefreshHDMSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			// There is no refresh path: once _isChildLoaded is set, later calls only rerun the end
			// steps and raise the event again.
			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					// ParentSystemAreaId example: a category node "CAT1" with no ComponentId and
					// no TopLevelSystemAreaId hands down "CAT1". Each child stores it as its
					// TopLevelSystemAreaId and passes it on, so the whole branch below shares
					// "CAT1".
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				// This loader never clears the collection, so children added earlier keep IsLoaded
				// true even when the call returns nothing.
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// PMS component tree load, driven by a search request that carries the vessel, template,
		/// module, hierarchy, master and refresh settings. A null searchRequest makes the whole
		/// call do nothing: no busy count, no flag changes and no loaded event.
		/// </summary>
		public async Task RefreshPMSComponentSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			if (searchRequest != null)
			{
				AddIsBusy();
				IsLoaded = true;
				IsLoadedOndemand = true;

				// searchRequest.RefreshTree plays the part that the refresh argument plays in the
				// other component loaders.
				if (!_isChildLoaded || searchRequest.RefreshTree)
				{
					if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
					{
						ChildCategoryComponent.Clear();
					}

					_isChildLoaded = true;
					List<ComponentCategoryTreeResponse> childComponents = null;
					// HierarchyTemplateId is sent as AlternateTemplateId, and ModuleId is passed
					// through. No FunctionalArea is set on this main request.
					var request = new ComponentCategoryTreeRequest
					{
						SyaId = SyaId,
						CategoryId = CategoryId,
						VesselId = searchRequest.VesselId,
						AlternateTemplateId = searchRequest.HierarchyTemplateId,
						ModuleId = searchRequest.ModuleId,
						UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy
					};

					if (!string.IsNullOrWhiteSpace(ComponentId))
					{
						request.ComponentId = ComponentId;
						request.IsComponentClick = true;
					}

					if (!string.IsNullOrWhiteSpace(ParentComponentId))
					{
						request.ComponentId = ParentComponentId;
					}

					try
					{
						if (searchRequest.ShowMasterTree)
						{
							childComponents = await VMService.DataService.VesselServiceCoreAPI.GetPMSMasterSysAreaComponentTree(request, token);
						}
						else
						{
							childComponents = await VMService.DataService.VesselServiceCoreAPI.GetPMSVesselSysAreaComponentTree(request, token);
						}
					}
					catch (OperationCanceledException)
					{
					}
					catch
					{
						RemoveIsBusy();
						throw;
					}

					if (childComponents != null && childComponents.Any())
					{
						if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
						{
							// The check request carries the same template and module as the main
							// request, but neither SyaId nor UseTreeWithComponentHierarchy.
							var checkRequest = new ComponentCategoryTreeRequest
							{
								CategoryId = CategoryId,
								VesselId = searchRequest.VesselId,
								FunctionalArea = _functionalAreaType,
								AlternateTemplateId = searchRequest.HierarchyTemplateId,
								ModuleId = searchRequest.ModuleId
							};

							if (!string.IsNullOrWhiteSpace(ComponentId))
							{
								checkRequest.ComponentId = ComponentId;
								checkRequest.IsComponentClick = true;
							}

							List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
							try
							{
								if (searchRequest.ShowMasterTree)
								{
									childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetPMSMasterSysAreaComponentTree(checkRequest, token);
								}
								else
								{
									childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetPMSVesselSysAreaComponentTree(checkRequest, token);
								}
							}
							catch (OperationCanceledException)
							{
							}
							catch
							{
								RemoveIsBusy();
								throw;
							}

							if (childComponentsCheckList != null && childComponentsCheckList.Any())
							{
								SetChildNodes(childComponents);
							}
						}
						else
						{
							SetChildNodes(childComponents);
						}
					}
				}

				//test again for becoming false
				if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
				{
					IsLoaded = false;
				}

				IsExpanded = true;
				IsLoadedOndemand = false;
				RemoveIsBusy();
				RaiseOnChildCategoryComponentLoaded();
			}
		}

		/// <summary>
		/// PMS system-area-only load, using the vessel, template, hierarchy flag and master choice
		/// from searchRequest. RefreshTree and ModuleId are not used here.
		/// </summary>
		public async Task RefreshPMSSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy
				};

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetPMSMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetPMSVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					// Recreates the child collection when it is null, as it is after Cleanup or
					// for a node built with the parameterless constructor.
					if (ChildCategoryComponent == null)
					{
						ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
					}

					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// JSA component tree load. It has no refresh argument, so the clear inside the guard only
		/// matters if children were added to the collection before the first load.
		/// </summary>
		public async Task RefreshJSAComponentSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				// Same id choice as the HDM loader: ParentComponentId, when set, replaces
				// ComponentId on the main request.
				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						// As in the HDM loader, the check request drops SyaId, the hierarchy flag
						// and the parent component override.
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = vesselId,
							FunctionalArea = _functionalAreaType
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (showMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetJSAMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetJSAVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// JSA system-area-only load. It sends SyaId, CategoryId, the vessel and the hierarchy
		/// flag, and builds children inline without expand wiring.
		/// </summary>
		public async Task RefreshJSASystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetJSAVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// HazOcc component tree load through the Hazzoc endpoints. Its shape matches the HDM
		/// component load, but the main request carries no FunctionalArea and there is no
		/// linked-PMS early return.
		/// </summary>
		public async Task RefreshHazOccComponentSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy, bool refresh = false)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || refresh)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHazzocMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHazzocVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					// The single-row check uses the same Hazzoc endpoint pair as the main call,
					// chosen by the same showMasterTree flag.
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = vesselId,
							FunctionalArea = _functionalAreaType
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (showMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetHazzocMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetHazzocVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// HazOcc system-area-only load through the Hazzoc system area endpoints. It loads once per
		/// node and has no refresh argument.
		/// </summary>
		public async Task RefreshHazOccSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHazzocMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetHazzocVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Inspection component tree load. With refresh true it clears and reloads the children.
		/// The main request carries no FunctionalArea; the check request uses the node's own type.
		/// </summary>
		public async Task RefreshInspectionComponentSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy, bool refresh = false)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || refresh)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInspectionMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInspectionVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = vesselId,
							FunctionalArea = _functionalAreaType
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (showMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Inspection system-area-only load. Its children get the parent's functional type,
		/// component id and system area id, but not the check flag or component view.
		/// </summary>
		public async Task RefreshInspectionSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool useTreeWithComponentHierarchy)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInspectionMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInspectionVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Inventory component tree load. It differs from the PMS loader by sending
		/// GetBelvitoCategory on both the main and the check request, and by sending no ModuleId.
		/// </summary>
		public async Task RefreshInventoryComponentSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			// RefreshTree clears the existing children and fetches again even when this node has
			// loaded before.
			if (!_isChildLoaded || searchRequest.RefreshTree)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy,
					GetBelvitoCategory = searchRequest.GetBelvitoCategory
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInventoryMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInventoryVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						// The check request keeps the template and Belvito setting of the main
						// request, so both queries use the same options apart from SyaId, the
						// hierarchy flag and the parent override.
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = searchRequest.VesselId,
							FunctionalArea = _functionalAreaType,
							AlternateTemplateId = searchRequest.HierarchyTemplateId,
							GetBelvitoCategory = searchRequest.GetBelvitoCategory
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (searchRequest.ShowMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetInventoryMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetInventoryVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Inventory system-area-only load. GetBelvitoCategory and RefreshTree from the search
		/// request are not used on this path.
		/// </summary>
		public async Task RefreshInventorySystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy
				};

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInventoryMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetInventoryVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Defect component tree load. It takes a search request but does not read RefreshTree, so
		/// children load once per node. It sends the template and ModuleId on both requests.
		/// </summary>
		public async Task RefreshDefectComponentSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					ModuleId = searchRequest.ModuleId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetDefectMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetDefectVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = searchRequest.VesselId,
							FunctionalArea = _functionalAreaType,
							AlternateTemplateId = searchRequest.HierarchyTemplateId,
							ModuleId = searchRequest.ModuleId
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (searchRequest.ShowMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetDefectMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetDefectVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Defect system-area-only load. It sends neither the template id nor the module id from
		/// the search request.
		/// </summary>
		public async Task RefreshDefectSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy
				};

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetDefectMasterSysAreaTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetDefectVesselSysAreaTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Component maintainer load from the PMS library service, with no vessel id and no choice
		/// between master and vessel. The busy count covers only the remote call. It is added just
		/// before the call and removed in a finally block, so success, cancellation and failure all
		/// release it, and a failure then propagates out.
		/// </summary>
		public async Task RefreshSystemAreaForComponentMaintainer(CancellationToken token, bool isSystemAreaHierarchyPresent, bool refresh = false)
		{
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || refresh)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				// The node's functional type is sent on the main request, and there is no
				// single-row check: every returned row goes to SetChildNodes.
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					FunctionalArea = _functionalAreaType
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				AddIsBusy();
				try
				{
					childComponents = await VMService.DataService.PMSLibraryService.GetGenericSysAreaComponentTree(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}


				if (childComponents != null && childComponents.Any())
				{
					SetChildNodes(childComponents);
				}
			}


			// The event fires before IsLoaded is recomputed and before IsExpanded is set. A
			// handler therefore still sees IsLoaded and IsLoadedOndemand both true.
			if (isSystemAreaHierarchyPresent)
			{
				RaiseOnChildCategoryComponentLoaded();
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}


			IsExpanded = true;
			IsLoadedOndemand = false;
		}

		/// <summary>
		/// Job maintainer load of system areas only, from GetGenericSystemAreaTree. The request
		/// carries only SyaId and CategoryId; no vessel or functional type is sent.
		/// </summary>
		public async Task RefreshSystemAreaTreeForJobMaintainer(CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId
				};

				try
				{
					childComponents = await VMService.DataService.PMSLibraryService.GetGenericSystemAreaTree(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Spares requisition component tree load. It has the same shape and options as the
		/// inventory component load, sent to the spares requisition endpoints, and it honours
		/// RefreshTree.
		/// </summary>
		public async Task RefreshSparesRequisitionComponentSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || searchRequest.RefreshTree)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy,
					GetBelvitoCategory = searchRequest.GetBelvitoCategory
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetSparesRequisitionMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetSparesRequisitionVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					// One returned row with the check flag set triggers the second spares query.
					// Its rows are used only as a yes-or-no test.
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = searchRequest.VesselId,
							FunctionalArea = _functionalAreaType,
							AlternateTemplateId = searchRequest.HierarchyTemplateId,
							GetBelvitoCategory = searchRequest.GetBelvitoCategory
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (searchRequest.ShowMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetSparesRequisitionMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetSparesRequisitionVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Consumables requisition component tree load. It matches the spares load step for step,
		/// against the consumables requisition endpoints.
		/// </summary>
		public async Task RefreshConsumablesRequisitionComponentSystemAreaTree(SystemAreaTreeSearchRequest searchRequest, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded || searchRequest.RefreshTree)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = searchRequest.VesselId,
					AlternateTemplateId = searchRequest.HierarchyTemplateId,
					UseTreeWithComponentHierarchy = searchRequest.UseTreeWithComponentHierarchy,
					GetBelvitoCategory = searchRequest.GetBelvitoCategory
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (searchRequest.ShowMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetConsumablesRequisitionMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetConsumablesRequisitionVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					// As in the spares load, the single row is kept only when the consumables
					// check query returns at least one row.
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = searchRequest.VesselId,
							FunctionalArea = _functionalAreaType,
							AlternateTemplateId = searchRequest.HierarchyTemplateId,
							GetBelvitoCategory = searchRequest.GetBelvitoCategory
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (searchRequest.ShowMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetConsumablesRequisitionMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetConsumablesRequisitionVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Generic component tree load from the master or vessel endpoint. It fetches only when the
		/// node is not yet loaded (or refresh is set) and its functional type allows it.
		/// </summary>
		public async Task RefreshComponentSystemAreaTree(string vesselId, CancellationToken token, bool showMasterTree, bool refresh = false)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			// Example: FunctionalAreaType ReplacementItems with HasChild false and a blank SyaId
			// skips the fetch entirely. Existing children stay, and IsLoaded goes false only if
			// there are none. With a null functional type, any node passes the type test.
			if ((!_isChildLoaded || refresh)
				&& (_functionalAreaType == null
					|| (_functionalAreaType == SystemAreaFunctionalType.ReplacementItems && (HasChild || !string.IsNullOrWhiteSpace(SyaId)))))
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				// The main request carries no FunctionalArea and no hierarchy flag. The type only
				// gates the call above and is sent on the check request.
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					if (showMasterTree)
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetMasterSysAreaComponentTree(request, token);
					}
					else
					{
						childComponents = await VMService.DataService.VesselServiceCoreAPI.GetVesselSysAreaComponentTree(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}


				if (childComponents != null && childComponents.Any())
				{
					if (childComponents.Count() == 1 && _isFinalSystemAreaCheckRequired)
					{
						var checkRequest = new ComponentCategoryTreeRequest
						{
							CategoryId = CategoryId,
							VesselId = vesselId,
							FunctionalArea = _functionalAreaType
						};

						if (!string.IsNullOrWhiteSpace(ComponentId))
						{
							checkRequest.ComponentId = ComponentId;
							checkRequest.IsComponentClick = true;
						}

						List<ComponentCategoryTreeResponse> childComponentsCheckList = null;
						try
						{
							if (showMasterTree)
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetMasterSysAreaComponentTree(checkRequest, token);
							}
							else
							{
								childComponentsCheckList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSysAreaComponentTree(checkRequest, token);
							}
						}
						catch (OperationCanceledException)
						{
						}
						catch
						{
							RemoveIsBusy();
							throw;
						}

						if (childComponentsCheckList != null && childComponentsCheckList.Any())
						{
							SetChildNodes(childComponents);
						}
					}
					else
					{
						SetChildNodes(childComponents);
					}
				}
			}


			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}


			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
		}

		/// <summary>
		/// Loads this node's children from the vessel's tree, once. A node with no system area of
		/// its own (the vessel root) is read under systemAreaId when one is given. The loaded event
		/// is raised while the located component is still being looked for, so a walk down the tree
		/// goes on.
		/// </summary>
		public async Task LoadChildComponents(string vesselId, string componentId, string syaId, string categoryId, string systemAreaId, bool useTreeWithComponentHierarchy, bool isComponentLocated)
		{
			// Sends the ids given as arguments, not the node's own: this node's SyaId, CategoryId,
			// ComponentId and ParentComponentId are not sent.
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					ChildCategoryComponent.Clear();
				}

				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				// Example: a blank syaId with systemAreaId "SA1" sends SyaId "SA1". A non-blank
				// syaId is sent as given, and systemAreaId is ignored.
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = string.IsNullOrWhiteSpace(syaId) ? systemAreaId : syaId,
					CategoryId = categoryId,
					VesselId = vesselId,
					UseTreeWithComponentHierarchy = useTreeWithComponentHierarchy
				};

				if (!string.IsNullOrWhiteSpace(componentId))
				{
					request.ComponentId = componentId;
					request.IsComponentClick = true;
				}

				try
				{
					// Only the vessel endpoint is used, and the token comes from
					// GetCurrentCancellationToken; there is no token parameter.
					childComponents = await VMService.DataService.VesselServiceCoreAPI.GetVesselSysAreaComponentTree(request, GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					SetChildNodes(childComponents);
				}
			}

			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsExpanded = true;
			IsLoadedOndemand = false;
			// The busy count is released before the event fires, so a handler that starts the next
			// level's load begins from a settled busy state.
			RemoveIsBusy();
			if (!isComponentLocated)
			{
				RaiseOnChildCategoryComponentLoaded();
			}
		}

		/// <summary>
		/// Work basket load from the vessel component tree endpoint, sending the node's functional
		/// type. It loads once and has no refresh path. As in the component maintainer load, the
		/// event depends on isSystemAreaHierarchyPresent and fires before IsLoaded is recomputed.
		/// Here, though, the busy count spans the whole method.
		/// </summary>
		public async Task RefreshSystemAreaForWorkBasket(string vesselId, CancellationToken token, bool isSystemAreaHierarchyPresent)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					FunctionalArea = _functionalAreaType
				};

				if (!string.IsNullOrWhiteSpace(ComponentId))
				{
					request.ComponentId = ComponentId;
					request.IsComponentClick = true;
				}

				if (!string.IsNullOrWhiteSpace(ParentComponentId))
				{
					request.ComponentId = ParentComponentId;
				}

				try
				{
					childComponents = await VMService.DataService.VesselServiceCoreAPI.GetVesselSysAreaComponentTree(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}


				if (childComponents != null && childComponents.Any())
				{
					SetChildNodes(childComponents);
				}
			}


			if (isSystemAreaHierarchyPresent)
			{
				RaiseOnChildCategoryComponentLoaded();
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}


			IsExpanded = true;
			IsLoadedOndemand = false;
			RemoveIsBusy();
		}

		/// <summary>
		/// Turns response rows into child nodes and passes the parent's context down. That context
		/// is the functional type, component view, check flag, parent component id, system area id,
		/// and this node's Name as TopLevelParentName. Children are built with dirty tracking off.
		/// The loaders call this only after checking that the list has rows.
		/// </summary>
		private void SetChildNodes(List<ComponentCategoryTreeResponse> childComponents)
		{
			if (!_isRefreshTreeRequired)
			{
				if (ChildCategoryComponent != null)
				{
					// ?? tests only for null. A node with ComponentId "C4" passes "C4". A system
					// area node with a null ComponentId passes null when CanAddComponent is true
					// and its own ParentComponentId when it is false. CanAddComponent is read
					// here, before the recompute at the end of this method.
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						IsComponentView = _isComponentView,
						IsFinalSystemAreaCheckRequired = _isFinalSystemAreaCheckRequired,
						ParentComponentId = ComponentId ?? (!CanAddComponent ? ParentComponentId : null),//you can't Add Component to Component, so it should be ParentComponent in that case.
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId,
						TopLevelParentName = Name
					}, false)).ToList());
				}
			}
			else
			{
				// Merge mode. If any existing child has a ComponentId, only the first incoming row
				// whose ComponentId is not already present is added. Example: existing C1 and C2
				// with incoming C1, C3, C4 adds only C3. If no existing child has a ComponentId,
				// the collection's Cleanup runs and all rows are added. If the collection is
				// empty, nothing is added.
				var anyDuplicated = false;
				if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
				{
					anyDuplicated = ChildCategoryComponent.Any(x => !string.IsNullOrWhiteSpace(x.ComponentId));
					if (anyDuplicated)
					{
						var componentIds = ChildCategoryComponent.Where(x => !string.IsNullOrWhiteSpace(x.ComponentId)).Select(y => y.ComponentId).ToList();
						if (childComponents != null && childComponents.Any())
						{
							if (componentIds != null && componentIds.Any())
							{
								var repeatedElement = childComponents.Where(x => !componentIds.Contains(x.ComponentId)).FirstOrDefault();
								ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(repeatedElement, NavigationContext, new ComponentCategoryTreeParameters()
								{
									FunctionalAreaType = _functionalAreaType,
									IsComponentView = _isComponentView,
									IsFinalSystemAreaCheckRequired = _isFinalSystemAreaCheckRequired,
									ParentComponentId = ComponentId ?? (!CanAddComponent ? ParentComponentId : null),//you can't Add Component to Component, so it should be ParentComponent in that case.
									ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId,
									TopLevelParentName = Name
								}, false));
							}
						}
					}
					else
					{
						ChildCategoryComponent.Cleanup();
						ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
						{
							FunctionalAreaType = _functionalAreaType,
							IsComponentView = _isComponentView,
							IsFinalSystemAreaCheckRequired = _isFinalSystemAreaCheckRequired,
							ParentComponentId = ComponentId ?? (!CanAddComponent ? ParentComponentId : null),//you can't Add Component to Component, so it should be ParentComponent in that case.
							ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId,
							TopLevelParentName = Name
						}, false)).ToList());
					}
				}

				// Merge mode lasts for one call; the next SetChildNodes appends again.
				_isRefreshTreeRequired = false;
			}

			if (ChildCategoryComponent != null && ChildCategoryComponent.Any())
			{
				// Only children with a blank ComponentId and a blank ParentId get the handler.
				// Using += with the field copies its current delegate, so later changes to this
				// node's OnIsExpandChanged do not reach these children. A null field adds nothing.
				ChildCategoryComponent.Where(y => string.IsNullOrWhiteSpace(y.ComponentId) && string.IsNullOrWhiteSpace(y.ParentId)).ToList().ForEach(x => { x.OnIsExpandChanged += OnIsExpandChanged; });
			}

			// Runs on each call, even when nothing was added, because the result depends on the
			// kinds of the current children.
			CheckIsHdmChildSystemArea();
		}

		/// <summary>
		/// A component can be added only to a system area that has no system area below it: a
		/// component node, the vessel root, or an area whose loaded children include an area
		/// cannot take one.
		/// </summary>
		private void CheckIsHdmChildSystemArea()
		{
			// Example: a top-level system area whose children are two IsLastComponent nodes gives
			// true; one IsChildSystemArea child makes it false. A null or empty collection passes,
			// since All is true for an empty sequence.
			var isSystemArea = IsChildSystemArea || IsTopLevelSystemArea || IsParentSystemArea;
			CanAddComponent = isSystemArea
				&& (ChildCategoryComponent == null || ChildCategoryComponent.All(child => child.IsComponent || child.IsLastComponent));
		}

		/// <summary>
		/// Invokes every delegate combined into the field, in order. It does nothing when none is
		/// attached.
		/// </summary>
		private void RaiseOnChildCategoryComponentLoaded()
		{
			if (OnChildCategoryComponentLoaded != null)
			{
				OnChildCategoryComponentLoaded();
			}
		}

		/// <summary>
		/// Vessel system area tree load that sends the node's functional type. Unlike the other
		/// system area loaders, it recomputes CanAddComponent at the end, after the loaded event
		/// has already run.
		/// </summary>
		public async Task RefreshSystemAreaTree(string vesselId, CancellationToken token)
		{
			AddIsBusy();
			IsLoaded = true;
			IsLoadedOndemand = true;

			if (!_isChildLoaded)
			{
				_isChildLoaded = true;
				List<ComponentCategoryTreeResponse> childComponents = null;
				var request = new ComponentCategoryTreeRequest
				{
					SyaId = SyaId,
					CategoryId = CategoryId,
					VesselId = vesselId,
					FunctionalArea = _functionalAreaType
				};

				try
				{
					childComponents = await VMService.DataService.VesselServiceCoreAPI.GetVesselSystemAreaTree(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				catch
				{
					RemoveIsBusy();
					throw;
				}

				if (childComponents != null && childComponents.Any())
				{
					ChildCategoryComponent.AddRange(childComponents.Select(x => new ComponentCategoryTreeResponseViewModel(x, NavigationContext, new ComponentCategoryTreeParameters()
					{
						FunctionalAreaType = _functionalAreaType,
						ParentComponentId = ComponentId,
						ParentSystemAreaId = string.IsNullOrWhiteSpace(ComponentId) && string.IsNullOrWhiteSpace(TopLevelSystemAreaId) ? CategoryId : TopLevelSystemAreaId
					}, false)).ToList());
				}
			}

			//test again for becoming false
			if (ChildCategoryComponent != null && !ChildCategoryComponent.Any())
			{
				IsLoaded = false;
			}

			IsLoadedOndemand = false;
			IsExpanded = true;
			RemoveIsBusy();
			RaiseOnChildCategoryComponentLoaded();
			CheckIsHdmChildSystemArea();
		}

		/// <summary>
		/// Cleans up the child collection first, then drops the collection and both delegate fields
		/// so that this node no longer refers to its subscribers, and then runs the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			if (_childCategoryComponent != null)
			{
				_childCategoryComponent.Cleanup();
				_childCategoryComponent = null;
			}

			if (OnChildCategoryComponentLoaded != null)
			{
				OnChildCategoryComponentLoaded = null;
			}

			if (OnIsExpandChanged != null)
			{
				OnIsExpandChanged = null;
			}

			base.Cleanup();
		}

        public string CategoryId
        {
            // Blank and null are told apart here; the classification and request code treat a
            // whitespace id as missing.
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
                    RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// The setter raises the change on every set, even when the same collection is assigned
        /// again.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> ChildCategoryComponent
        {
            get { return _childCategoryComponent; }
            set
            {
                _childCategoryComponent = value;
                RaisePropertyChanged(() => ChildCategoryComponent);
            }
        }

        /// <summary>
        /// The child components of the node, under the name the defect lists give them.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> Childernodes
        {
            // Passes straight through to ChildCategoryComponent. Setting Childernodes therefore
            // raises a change for ChildCategoryComponent only, not for Childernodes.
            get { return ChildCategoryComponent; }
            set { ChildCategoryComponent = value; }
        }

        /// <summary>
        /// When set, the loaders send this id in place of the node's ComponentId.
        /// </summary>
        public string ParentComponentId
        {
            get { return _parentComponentId; }
            set
            {
                _parentComponentId = value;
                RaisePropertyChanged(() => ParentComponentId);
            }
        }

        /// <summary>
        /// Setting it changes only later loads of this node; children already built keep the value
        /// they were given.
        /// </summary>
        public bool IsFinalSystemAreaCheckRequired
        {
            get { return _isFinalSystemAreaCheckRequired; }
            set
            {
                _isFinalSystemAreaCheckRequired = value;
                RaisePropertyChanged(() => IsFinalSystemAreaCheckRequired);
            }
        }

        /// <summary>
        /// Changing it affects the next load's requests and the type gate in
        /// RefreshComponentSystemAreaTree. Children already built keep the old value.
        /// </summary>
        public SystemAreaFunctionalType? FunctionalAreaType
        {
            get { return _functionalAreaType; }
            set
            {
                _functionalAreaType = value;
                RaisePropertyChanged(() => FunctionalAreaType);
            }
        }

        /// <summary>
        /// Children built by SetChildNodes receive their parent's Name here. The parameters
        /// constructor keeps a value that is already set.
        /// </summary>
        public string TopLevelParentName
        {
            get { return _topLevelParentName; }
            set
            {
                _topLevelParentName = value;
                RaisePropertyChanged(() => TopLevelParentName);
            }
        }

        public string TopLevelParentId
        {
            get { return _topLevelParentId; }
            set
            {
                _topLevelParentId = value;
                RaisePropertyChanged(() => TopLevelParentId);
            }
        }

        public bool IsComponentView
        {
            get { return _isComponentView; }
            set
            {
                _isComponentView = value;
                RaisePropertyChanged(() => IsComponentView);
            }
        }

        /// <summary>
        /// Recomputed by CheckIsHdmChildSystemArea from the node's kind and its loaded children; a
        /// value set directly is overwritten by the next recompute.
        /// </summary>
        public bool CanAddComponent
        {
            get { return _canAddComponent; }
            set
            {
                _canAddComponent = value;
                RaisePropertyChanged(() => CanAddComponent);
            }
        }

        /// <summary>
        /// The loaders set this true when they finish, whatever the user had collapsed before.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// False only after a load ends with no children; each new load sets it true again at its
        /// start.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        /// <summary>
        /// Held true from the start of a load to its end. A failed call rethrows before it is
        /// cleared.
        /// </summary>
        public bool IsLoadedOndemand
        {
            get { return _isLoadedOndemand; }
            set
            {
                _isLoadedOndemand = value;
                RaisePropertyChanged(() => IsLoadedOndemand);
            }
        }

        /// <summary>
        /// The five kind flags (component, last component, vessel, parent and child system area)
        /// plus IsTopLevelSystemArea are set once by OnInitialised. Later changes to the ids do not
        /// reclassify the node.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        public bool IsLastComponent
        {
            get { return _isLastComponent; }
            set
            {
                _isLastComponent = value;
                RaisePropertyChanged(() => IsLastComponent);
            }
        }

        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                _isVessel = value;
                RaisePropertyChanged(() => IsVessel);
            }
        }

        public bool IsParentSystemArea
        {
            get { return _isParentSystemArea; }
            set
            {
                _isParentSystemArea = value;
                RaisePropertyChanged(() => IsParentSystemArea);
            }
        }

        public bool IsChildSystemArea
        {
            get { return _isChildSystemArea; }
            set
            {
                _isChildSystemArea = value;
                RaisePropertyChanged(() => IsChildSystemArea);
            }
        }

        public bool IsTopLevelSystemArea
        {
            get { return _isTopLevelSystemArea; }
            set
            {
                _isTopLevelSystemArea = value;
                RaisePropertyChanged(() => IsTopLevelSystemArea);
            }
        }

        /// <summary>
        /// Passed to children as their ParentSystemAreaId, unless it and ComponentId are both
        /// blank, in which case CategoryId goes down instead.
        /// </summary>
        public string TopLevelSystemAreaId
        {
            get { return _topLevelSystemAreaId; }
            set
            {
                _topLevelSystemAreaId = value;
                RaisePropertyChanged(() => TopLevelSystemAreaId);
            }
        }

        /// <summary>
        /// Computed once in OnInitialised from Code and Name. Later edits to either do not update
        /// it.
        /// </summary>
        public string AlternateSystemAreaName
        {
            get { return _alternateSystemAreaName; }
            set
            {
                _alternateSystemAreaName = value;
                RaisePropertyChanged(() => AlternateSystemAreaName);
            }
        }

        /// <summary>
        /// Read at the start of RefreshHDMComponentSystemAreaTree; when true, that load returns
        /// without calling the service.
        /// </summary>
        public bool IsLinkedPmsComponent
        {
            get { return _isLinkedPmsComponent; }
            set
            {
                _isLinkedPmsComponent = value;
                RaisePropertyChanged(() => IsLinkedPmsComponent);
            }
        }

        /// <summary>
        /// Set in OnInitialised when BelvitoCategoryId is present; later changes to the category id
        /// leave it as it is.
        /// </summary>
        public bool IsBelvitoCatalogAvailable
        {
            get { return _isBelvitoCatalogAvailable; }
            set
            {
                _isBelvitoCatalogAvailable = value;
                RaisePropertyChanged(() => IsBelvitoCatalogAvailable);
            }
        }

        /// <summary>
        /// OnInitialised turns this on together with IsBelvitoCatalogAvailable. Setting one does
        /// not change the other.
        /// </summary>
        public bool ShowBelvitoCatalogAvailableIcon
        {
            get { return _showBelvitoCatalogAvailableIcon; }
            set
            {
                _showBelvitoCatalogAvailableIcon = value;
                RaisePropertyChanged(() => ShowBelvitoCatalogAvailableIcon);
            }
        }

        public string PmsPtrId
        {
            get { return Entity != null ? Entity.PmsPtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PmsPtrId, value))
                    {
                        Entity.PmsPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PmsPtrId);
                }
            }
        }

        /// <summary>
        /// Also sent to children as TopLevelParentName, and part of AlternateSystemAreaName.
        /// Changing it later updates neither.
        /// </summary>
        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Only used to build AlternateSystemAreaName in OnInitialised.
        /// </summary>
        public string Code
        {
            get { return Entity != null ? Entity.Code : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Code, value))
                    {
                        Entity.Code = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Code);
                }
            }
        }

        public string BelvitoCategoryId
        {
            get { return Entity != null ? Entity.BelvitoCategoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BelvitoCategoryId, value))
                    {
                        Entity.BelvitoCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BelvitoCategoryId);
                }
            }
        }

        /// <summary>
        /// Read live by RefreshComponentSystemAreaTree to decide whether a ReplacementItems node
        /// fetches at all. Classification reads it only once.
        /// </summary>
        public bool HasChild
        {
            get { return Entity != null ? Entity.HasChild : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasChild, value))
                    {
                        Entity.HasChild = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasChild);
                }
            }
        }

        /// <summary>
        /// A blank ParentId marks a component-id node as a child system area. Together with a blank
        /// ComponentId, it also selects which children get the expand handler.
        /// </summary>
        public string ParentId
        {
            get { return Entity != null ? Entity.ParentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentId);
                }
            }
        }

        /// <summary>
        /// Sent on every loader's main request except LoadChildComponents. A non-blank SyaId also
        /// lets a ReplacementItems node fetch in RefreshComponentSystemAreaTree.
        /// </summary>
        public string SyaId
        {
            get { return Entity != null ? Entity.SyaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SyaId, value))
                    {
                        Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SyaId);
                }
            }
        }

		/// <summary>
		/// Shortcut for an existing response with dirty tracking started at once.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel(ComponentCategoryTreeResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Shortcut for a new response with dirty tracking started at once.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel(INavigationContext context) : this(context, true)
		{
		}

		public string BreadCrumb
		{
			get { return _breadCrumb; }
			set
			{
				_breadCrumb = value;
				RaisePropertyChanged(() => BreadCrumb);
			}
		}

		public string HemId
		{
			get { return _hemId; }
			set
			{
				_hemId = value;
				RaisePropertyChanged(() => HemId);
			}
		}

		/// <summary>
		/// Stored and notified only; the classification flags do not read it.
		/// </summary>
		public bool IsRootNode
		{
			get { return _isRootNode; }
			set
			{
				_isRootNode = value;
				RaisePropertyChanged(() => IsRootNode);
			}
		}

	    private List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse> _catalogIdListValue;

	    /// <summary>
	    /// Uses the base Set helper, not the hand-written pattern of the properties above.
	    /// </summary>
	    public List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse> CatalogIdList
	    {
	        get { return _catalogIdListValue; }
	        set { Set(() => CatalogIdList, ref _catalogIdListValue, value); }
	    }

	    private bool _parentComponentRequired;

	    public bool ParentComponentRequired
	    {
	        get { return _parentComponentRequired; }
	        set { Set(() => ParentComponentRequired, ref _parentComponentRequired, value); }
	    }

	    private string _pmsPgrId;

	    public string PmsPgrId
	    {
	        get { return _pmsPgrId; }
	        set { Set(() => PmsPgrId, ref _pmsPgrId, value); }
	    }

        private string _hDMParentComponentIdValue;

        /// <summary>
        /// The hotel defect parent component of the node, passed on when a component is added under it.
        /// </summary>
        public string HDMParentComponentId
        {
            get { return _hDMParentComponentIdValue; }
            set { Set(() => HDMParentComponentId, ref _hDMParentComponentIdValue, value); }
        }

        private bool _isHdmChildSystemAreaValue;

        /// <summary>
        /// Whether the node is a system area below another hotel defect system area.
        /// </summary>
        public bool IsHdmChildSystemArea
        {
            // Stored and notified only. CheckIsHdmChildSystemArea writes CanAddComponent, not this
            // value.
            get { return _isHdmChildSystemAreaValue; }
            set { Set(() => IsHdmChildSystemArea, ref _isHdmChildSystemAreaValue, value); }
        }

        private bool _shouldAccessApi = true;

        /// <summary>
        /// Whether the node may load its children from the service (false for a node built
        /// locally).
        /// </summary>
        public bool ShouldAccessApi
        {
            // Read-only. Its value comes from the shouldAccessApi argument of the parameters
            // constructor and stays true for nodes built any other way.
            get { return _shouldAccessApi; }
        }
	}

}
