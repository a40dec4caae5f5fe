/*
 * Shows, in a dialog, the items linked to one marine corrective action on an inspection finding,
 * along with vessel and finding header data. RefreshAsync hands a FindingsDialogParameters to
 * ExtractParameter, which rebuilds the corrective action view model from the passed data and
 * copies any link collections it already carries. LoadHeaderData then fetches the vessel header
 * and, if needed, the finding detail in parallel. After that, LoadLinksData fetches from the data
 * services each kind of link whose collection is still null. Every link item's OnDeletedChanged
 * points to UpdateLinksCount, which keeps the action's counts and the command states current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
	/// <summary>
	/// Navigation view model for the dialog; the base constructor receives "View Links" as both of
	/// its text arguments and null as the third.
	/// </summary>
	public class FindingsCorrectiveActionViewLinksDialogViewModel : BaseNavigationViewModel
	{
		/// <summary>
		/// Backing field for the read-only IsViewMode property; it starts as true and the property
		/// has no setter.
		/// </summary>
		bool _isViewMode = true;
		public bool IsViewMode
		{
			get { return _isViewMode; }
		}
		/// <summary>
		/// Set from the rebuilt action's VesId in ExtractParameter, then used as the vessel id in
		/// the header load and in every link request.
		/// </summary>
		private string _vesselId;
		/// <summary>
		/// Filled from the vessel header once its refresh completes; GetDrills reads whatever value
		/// it holds at the time it runs.
		/// </summary>
		private string _vesselName;
		/// <summary>
		/// Taken from the action's SourceId; a blank value makes GetFindingDetails skip its
		/// request.
		/// </summary>
		private string _findingId;
		private string _inspectionId;

		/// <summary>
		/// The last parameter object received; a later refresh whose argument is of another type
		/// keeps and reuses this one.
		/// </summary>
		FindingsDialogParameters _param;

		/// <summary>
		/// Rebuilt on every ExtractParameter call; the link loaders fill its collections and
		/// Cleanup disposes it.
		/// </summary>
		InspectionFindingActionDetailViewModel _marineCorrectiveAction;
		public InspectionFindingActionDetailViewModel MarineCorrectiveAction
		{
			get { return _marineCorrectiveAction; }
			set { Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value); }
		}
		private VesselHeaderDetailViewModel _vesselHeaderDetail;
		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get { return _vesselHeaderDetail; }
			set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
		}
		/// <summary>
		/// Either supplied by the dialog parameters or fetched by GetFindingDetails when the
		/// parameters leave it null.
		/// </summary>
		InspectionFindingDetail _detail;
		public InspectionFindingDetail Detail
		{
			get { return _detail; }
			set { Set(() => Detail, ref _detail, value); }
		}
		private string _inspectionTypeName;

		public string InspectionTypeName
		{
			get { return _inspectionTypeName; }
			set { Set(() => InspectionTypeName, ref _inspectionTypeName, value); }
		}


		public FindingsCorrectiveActionViewLinksDialogViewModel() : base("View Links", "View Links", null)
		{

		}
		/// <summary>
		/// Does nothing for a null parameter. Otherwise it extracts ids first, because both loads
		/// read _vesselId and _findingId. The header load runs before the link load, so the two
		/// batches never overlap.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			if (parameter != null)
			{
				ExtractParameter(parameter);
				await LoadHeaderData();
				await LoadLinksData();
			}

		}
		/// <summary>
		/// The type check only replaces _param; when the argument is of another type, the rest of
		/// the method runs again with the earlier parameters.
		/// </summary>
		private void ExtractParameter(object parameter)
		{
			if (parameter != null && parameter is FindingsDialogParameters)
			{
				_param = (FindingsDialogParameters)parameter;
			}
			if (_param != null)
			{
				// Cleared first so that, when the parameters carry no action, the block at the end
				// and every link loader find null and skip their work.
				MarineCorrectiveAction = null;
				if (_param != null && _param.MarineCorrectiveAction != null)
				{
					var macDetail = _param.MarineCorrectiveAction;

					if (macDetail != null)
					{
						// Copies the incoming action into a fresh model, so the dialog works on
						// its own instance rather than the caller's.
						var mlObj = new MarineCorrectiveActionDetail
						{
							MacId = macDetail.MacId,
							ActionTitle = macDetail.ActionTitle,
							Description = macDetail.Description,
							DueDate = macDetail.DueDate,
							CreatedDate = macDetail.CreatedDate,
							VlkIdResponsibility = macDetail.VlkIdResponsibility,
							VlkIdStatus = macDetail.VlkIdStatus,
							Status = macDetail.Status,
							ClosureComments = macDetail.ClosureComments,
							ClosureDate = macDetail.ClosureDate,
							ClosedBy = macDetail.ClosedBy,
							LinksCount = macDetail.LinksCount,
							VesId = macDetail.VesId,
							SourceId = macDetail.SourceId
						};

						// The three flags follow VlkIdResponsibility; for example, when it equals
						// the Rank key value, IsRankSelected is true and RankId and RankName are
						// copied, while the role and third-party fields become null. A link list
						// that is null stays null here, so LoadLinksData fetches it. A non-null
						// list, even an empty one, is copied and not fetched again.
						MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(mlObj, NavigationContext, false)
						{
							IsRankSelected = ResponsibilitySource.Rank.GetKeyValue() == macDetail.VlkIdResponsibility,
							IsRoleSelected = ResponsibilitySource.Role.GetKeyValue() == macDetail.VlkIdResponsibility,
							IsPositionSelected = ResponsibilitySource.ThirdPartyRole.GetKeyValue() == macDetail.VlkIdResponsibility,
							RankId = ResponsibilitySource.Rank.GetKeyValue() == macDetail.VlkIdResponsibility ? macDetail.RankId : null,
							RankName = ResponsibilitySource.Rank.GetKeyValue() == macDetail.VlkIdResponsibility ? macDetail.RankName : null,
							RoleId = ResponsibilitySource.Role.GetKeyValue() == macDetail.VlkIdResponsibility ? macDetail.RoleId : null,
							RoleName = ResponsibilitySource.Role.GetKeyValue() == macDetail.VlkIdResponsibility ? macDetail.RoleName : null,
							ThirdPartyPosition = ResponsibilitySource.ThirdPartyRole.GetKeyValue() == macDetail.VlkIdResponsibility ? macDetail.ThirdPartyPosition : null,
							LinkedRequisition = macDetail.LinkedRequisition != null ? GetRequitionList(macDetail.LinkedRequisition.ToList()) : null,
							LinkedDefects = macDetail.LinkedDefects != null ? GetDefectsList(macDetail.LinkedDefects.ToList()) : null,
							LinkedWorkOrder = macDetail.LinkedWorkOrder != null ? GetWorkOrderList(macDetail.LinkedWorkOrder.ToList()) : null,
							LinkedDrills = macDetail.LinkedDrills != null ? GetDrills(macDetail.LinkedDrills.ToList()) : null,
							LinkedTechnicalCircular = macDetail.LinkedTechnicalCircular != null ? GetTechnicalCircularList(macDetail.LinkedTechnicalCircular.ToList()) : null,
							Responsibility = macDetail.Responsibility
						};
					}
				}

				// Vessel, finding and inspection values are read only once an action exists.
				// Without one, the earlier values of these fields stay in place.
				if (MarineCorrectiveAction != null)
				{
					_vesselId = MarineCorrectiveAction.VesId;
					_findingId = MarineCorrectiveAction.SourceId;
					// A null Detail here is what lets GetFindingDetails request the finding from
					// the service.
					if (_param.Detail != null)
					{
						Detail = _param.Detail;
					}
					else
					{
						Detail = null;
					}
					_inspectionId = _param.InspectionId;
					InspectionTypeName = _param.InspectionType;
				}
			}
		}

		/// <summary>
		/// Builds a new view model for each passed requisition from a copy of its detail fields,
		/// keeps its IsDeleted flag and vessel id, and wires OnDeletedChanged so toggling deletion
		/// recounts links.
		/// </summary>
		SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
		{
			return new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(
				linkedOrders.Select(x => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
				{
					VmaId = x.VmaId,
					OrderId = x.OrderId,
					OrderNumber = x.OrderNumber,
					OrderDate = x.OrderDate,
					RequestedDate = x.RequestedDate,
					PurchaseOrderPriority = x.PurchaseOrderPriority,
					Status = x.Status,
					OrderType = x.OrderType,
					OrderTitle = x.OrderTitle,
					CoyId = x.CoyId
				}, NavigationContext)
				{
					// These properties live on the view model rather than the detail model, so
					// they are set in the object initializer.
					IsDeleted = x.IsDeleted,
					VesselId = x.VesselId,
					OnDeletedChanged = UpdateLinksCount,
				}));
		}

		/// <summary>
		/// Same pattern for defects: detail fields are copied into a new
		/// LinkedDefectWorkOrderDetail, while IsDeleted, VesselId and the recount callback are
		/// carried on the new view model.
		/// </summary>
		SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> GetDefectsList(List<LinkedDefectWorkOrderDetailViewModel> linkedDefectWorkOrderDetailViewModels)
		{
			return new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(
				linkedDefectWorkOrderDetailViewModels.Select(x => new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail()
				{
					VmaId = x.VmaId,
					DefectId = x.DefectId,
					DefectNo = x.DefectNo,
					DefectTitle = x.DefectTitle,
					DefectCategory = x.DefectCategory,
					ComponentName = x.ComponentName,
					PlannedFor = x.PlannedFor,
					CurrentDueDate = x.CurrentDueDate,
					Responsibility = x.Responsibility,
					DefectStatus = x.DefectStatus
				}, NavigationContext)
				{
					IsDeleted = x.IsDeleted,
					OnDeletedChanged = UpdateLinksCount,
					VesselId = x.VesselId,
				}));
		}

		/// <summary>
		/// Copies every work order scheduling field, including interval, job type, reschedule and
		/// status codes, so the linked work order view model can show and open the item without
		/// another fetch.
		/// </summary>
		SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
		{
			return new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(
				linkedWorkOrder.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
				{
					VmaId = wo.VmaId,
					WorkOrderName = wo.WorkOrderName,
					ComponentName = wo.ComponentName,
					JobTypeShortCode = wo.JobTypeShortCode,
					DueDate = wo.DueDate,
					ResponsibilityRankDescription = wo.ResponsibilityRankDescription,
					StatusShortCode = wo.StatusShortCode,
					WorkOrderId = wo.WorkOrderId,
					DwoId = wo.DwoId,
					PstId = wo.PstId,
					PtrId = wo.PtrId,
					IndicationTypeId = wo.IndicationTypeId,
					IntervalTypeId = wo.IntervalTypeId,
					IntervalTypeShortCode = wo.IntervalTypeShortCode,
					IntervalValue = wo.IntervalValue,
					JobId = wo.JobId,
					JobTypeDescription = wo.JobTypeDescription,
					JobTypeId = wo.JobTypeId,
					ParentPtrId = wo.ParentPtrId,
					PgrId = wo.PgrId,
					RescheduleCount = wo.RescheduleCount,
					ResponsibilityRankShortCode = wo.ResponsibilityRankShortCode,
					StatusDescription = wo.StatusDescription,
					StatusId = wo.StatusId,
					IntervalTypeDescription=wo.IntervalTypeDescription
				}, NavigationContext)
				{
					// The JSA and reschedule settings are view-model properties, not part of
					// LinkedWorkOrderDetail, so they are carried over separately.
					JsaPermitRequired = wo.JsaPermitRequired,
					MappedJsaId = wo.MappedJsaId,
					JsaRequired = wo.JsaRequired,
					RescheduleType = wo.RescheduleType,
					IsDeleted = wo.IsDeleted,
					OnDeletedChanged = UpdateLinksCount,
					VesselId = wo.VesselId,
				}));
		}

		/// <summary>
		/// Drills pass false as a third constructor argument. IsDeleted is copied into the response
		/// model itself rather than the view model.
		/// </summary>
		SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrills(List<LinkedDrillCampaignResponseViewModel> drillList)
		{
			return new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(
				drillList.Select(drill => new LinkedDrillCampaignResponseViewModel(new LinkedDrillCampaignResponse()
				{
					VmaId = drill.VmaId,
					VdcId = drill.VdcId,
					Title = drill.Title,
					IntervalValue = drill.IntervalValue,
					IntervalType = drill.IntervalType,
					IntervalTypeShortCode = drill.IntervalTypeShortCode,
					Responsibility = drill.Responsibility,
					Status = drill.Status,
					IntervalTypeCodeDesc = drill.IntervalTypeCodeDesc,
					CategoryName = drill.CategoryName,
					IsDeleted = drill.IsDeleted,
				}, NavigationContext, false)
				{
					// VesselName comes from this dialog's _vesselName, not from the source drill.
					Category = drill.Category,
					GroupName = drill.GroupName,
					GroupId = drill.GroupId,
					RefNo = drill.RefNo,
					CurrentdueDate = drill.CurrentdueDate,
					RescheduledDate = drill.RescheduledDate,
					ReqRescheduledDate = drill.ReqRescheduledDate,
					ResponsibilityShortCode = drill.ResponsibilityShortCode,
					IsStanding = drill.IsStanding,
					VdcDescription = drill.VdcDescription,
					IsCritical = drill.IsCritical,
					DueDateBeforeResc = drill.DueDateBeforeResc,
					LastDoneDate = drill.LastDoneDate,
					DcdId = drill.DcdId,
					Remark = drill.Remark,
					TypeName = drill.TypeName,
					Reason = drill.Reason,
					ReasonToDelete = drill.ReasonToDelete,
					CategoryDeleted = drill.CategoryDeleted,
					GroupDeleted = drill.GroupDeleted,
					TypeDeleted = drill.TypeDeleted,
					MappingDeleted = drill.MappingDeleted,
					DcdDeleted = drill.DcdDeleted,
					VesselId = drill.VesselId,
					VesselName = _vesselName,
					OnDeletedChanged = UpdateLinksCount,
				}));
		}
		/// <summary>
		/// For technical circulars, the vessel id is taken from this dialog's _vesselId field
		/// rather than from each source item.
		/// </summary>
		SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
		{
			return new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(
				linkedDocumentManagerResponseViewModels.Select(x => new LinkedDocumentManagerResponseViewModel(new LinkedDocumentManagerResponse()
				{
					VmaId = x.VmaId,
					VesselId = _vesselId,
					FileName = x.FileName,
					DmfId = x.DmfId,
					UpdatedBy = x.UpdatedBy,
					UpdatedOn = x.UpdatedOn
				}, NavigationContext)
				{
					IsDeleted = x.IsDeleted,
					OnDeletedChanged = UpdateLinksCount
				}));
		}
		/// <summary>
		/// Returns null for a null or empty list. Otherwise it builds an attachment collection
		/// keyed to the action's MacId, or null when that id is blank, and tagged with the
		/// corrective action sub-module and category. It then copies each document into a new view
		/// model with matching attachment parameters.
		/// </summary>
		DocumentDetailCollectionViewModel GetActionAttachmentList(List<DocumentDetailViewModel> documentDetailViewModels)
		{
			if (documentDetailViewModels != null && documentDetailViewModels.Any())
			{

				DocumentDetailCollectionViewModel ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
				{
					SourceId = MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) ? MarineCorrectiveAction.MacId : null,
					VesselId = _vesselId,
					DocumentSubModule = SubModule.MarineAssignCorrectiveAction,
					Category = DocumentCategory.FindingsCorrectiveAction,
					EtxId = "GLAS00000231"
				});
				// Any change to the attachment collection re-evaluates this dialog's commands.
				ActionAttachmentList.OnDocumentCollectionChanged = this.RaiseCommandChanges;
				documentDetailViewModels.ForEach(x =>
				{
					var actionAttachmentItemList = new DocumentDetailViewModel(new DocumentDetail()
					{
						EttId = x.EttId,
						DatId = x.DatId,
						VesId = x.VesId,
						SsmId = x.SsmId,
						DctId = x.DctId,
						SourceId = x.SourceId,
						FilePath = x.FilePath,
						UniqueIdentifier = x.UniqueIdentifier,
						IsDeleted = x.IsDeleted,
						Title = x.Title,
						Description = x.Description,
						CreatedOn = x.CreatedOn,
						CategoryName = x.CategoryName,
						WebAddress = x.WebAddress,
						DocumentType = x.DocumentType,
						CloudDocumentStatus = x.CloudDocumentStatus
					}, NavigationContext, new AttachmentParameters()
					{
						SourceId = x.SourceId,
						VesselId = _vesselId,
						DocumentSubModule = SubModule.MarineAssignCorrectiveAction,
						Category = DocumentCategory.FindingsCorrectiveAction,
						EtxId = "GLAS00000231"
					});

					// Display file name is derived from the stored path before the item is added.
					actionAttachmentItemList.SetFileName(x.FilePath);
					ActionAttachmentList.Add(actionAttachmentItemList);
				});
				if (ActionAttachmentList != null && ActionAttachmentList.Any())
				{
					// The count excludes deleted items; for example, three documents with one
					// marked IsDeleted give an AttachmentCount of 2.
					ActionAttachmentList.AttachmentCount = ActionAttachmentList.Count(x => x.IsDeleted == false);
					return ActionAttachmentList;
				}
			}
			return null;
		}

		/// <summary>
		/// Starts all five fetches at once on one shared cancellation token and waits for them
		/// together. Cancellation is swallowed, and the busy counter is released in finally.
		/// </summary>
		private async Task LoadLinksData()
		{
			AddIsBusy();
			try
			{
				var token = GetCurrentCancellationToken();
				await Task.WhenAll(GetLinkedRequisition(token),
						GetLinkedWorkOrderList(token),
						GetLinkedDrills(token),
						GetLinkedTechnicalCircularList(token),
						GetLinkedDefectDetails(token)
						);
			}
			catch (OperationCanceledException)
			{ }
			finally { RemoveIsBusy(); }

			// Runs even after a cancellation, so the counts reflect whatever links did arrive.
			UpdateLinksCount();

		}

		/// <summary>
		/// Shared callback for every link item. It recomputes the action's link counts, when an
		/// action exists, and refreshes command enablement.
		/// </summary>
		private void UpdateLinksCount()
		{
			MarineCorrectiveAction?.SetCount();
			RaiseCommandChanges();
		}

		/// <summary>
		/// Runs only when no requisitions were passed in and the action has a non-blank MacId. This
		/// makes it a no-op for actions whose links came with the parameters.
		/// </summary>
		private async Task GetLinkedRequisition(CancellationToken token)
		{
			if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
			{
				if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition == null)
				{
					// The empty collection is set before the call, so a cancelled or empty
					// response still leaves a non-null list that later refreshes of this instance
					// will not refetch.
					MarineCorrectiveAction.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
				}
				// Asks for orders associated with this action, with the FIH table as source and
				// ORD as the related table, filtered by vessel and association type.
				EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
				{
					VesselId = _vesselId,
					IsSource = false,
					SourceName = VesselModuleAssociationTable.FIH.GetKeyValue(),
					SourceId = MarineCorrectiveAction.MacId,
					RelatedToName = VesselModuleAssociationTable.ORD.GetKeyValue(),
					AssociationTypeId = VesselModuleAssociationType.MarineFindingCorrectiveActionOrders.GetKeyValue()
				};
				List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
				AddIsBusy();
				try
				{
					linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
				}

				catch (OperationCanceledException)
				{ }
				finally { RemoveIsBusy(); }
				// Items are appended only for a non-empty response; cancellation leaves the empty
				// collection created above.
				if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
				{
					if (MarineCorrectiveAction.LinkedRequisition != null)
					{
						MarineCorrectiveAction.LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext)
						{
							VesselId = _vesselId,
							OnDeletedChanged = UpdateLinksCount,
						})
						);
					}
				}
			}
		}

		/// <summary>
		/// Work order counterpart of GetLinkedRequisition. It queries the PMS service for UPM
		/// records linked from FIH under the corrective-action PMS association type.
		/// </summary>
		private async Task GetLinkedWorkOrderList(CancellationToken token)
		{
			if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
			{
				if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null)
				{
					// Unlike the requisition list, this collection is constructed with the
					// navigation context.
					MarineCorrectiveAction.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
				}
				EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
				{
					AssociationTypeId = VesselModuleAssociationType.MarineFindingCorrectiveActionPMS.GetKeyValue(),
					RelatedToName = VesselModuleAssociationTable.UPM.GetKeyValue(),
					SourceId = MarineCorrectiveAction.MacId,
					SourceName = VesselModuleAssociationTable.FIH.GetKeyValue(),
					VesselId = _vesselId,
				};
				List<LinkedWorkOrderDetail> result = null;
				AddIsBusy();
				try
				{
					// MacId was already checked as non-blank on entry, so the call is made
					// whenever this block is reached.
					if (!string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
					{
						result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
					}
				}

				catch (OperationCanceledException)
				{ }
				finally { RemoveIsBusy(); }
				if (result != null && result.Any())
				{
					if (MarineCorrectiveAction.LinkedWorkOrder != null)
					{
						MarineCorrectiveAction.LinkedWorkOrder.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)
						{
							OnDeletedChanged = UpdateLinksCount,
							VesselId = _vesselId,
						})
					);
					}
				}
			}
		}

		/// <summary>
		/// Fetches drill campaigns linked to the action. The request passes the action id in
		/// LinkedPkIds with FIH as the linked table, rather than a source/related pair.
		/// </summary>
		private async Task GetLinkedDrills(CancellationToken token)
		{
			if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
			{
				MarineCorrectiveAction.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
				List<LinkedDrillCampaignResponse> result = null;
				LinkedDrillCampaignRequest request = new LinkedDrillCampaignRequest()
				{
					VesselId = _vesselId,
					LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
					VlkIdAssociationType = VesselModuleAssociationType.MarineDrillCorrectiveActions.GetKeyValue(),
					LinkedTable = VesselModuleAssociationTable.FIH.GetKeyValue(),
				};
				AddIsBusy();
				try
				{
					result = await VMService.DataService.SSDrillCampaignMaintainerAPI.GetLinkedDrillCampaignDetails(request, token);
				}

				catch (OperationCanceledException)
				{ }
				finally { RemoveIsBusy(); }
				if (result != null && result.Any())
				{
					if (MarineCorrectiveAction.LinkedDrills != null)
					{
						// The collection was created empty just above; Cleanup runs on it before
						// the results are added.
						MarineCorrectiveAction.LinkedDrills.Cleanup();
						MarineCorrectiveAction.LinkedDrills.AddRange(result.Select(drill => new LinkedDrillCampaignResponseViewModel(drill, NavigationContext)
						{
							OnDeletedChanged = UpdateLinksCount,
							VesselId = _vesselId
						}));
					}
				}
			}
		}

		/// <summary>
		/// Loads linked document-manager items (technical circulars). Unlike the other loaders, it
		/// creates the collection only when results arrive, so an empty or cancelled response
		/// leaves it null. It does not change the busy counter itself; LoadLinksData's counter
		/// covers it.
		/// </summary>
		private async Task GetLinkedTechnicalCircularList(CancellationToken token)
		{
			if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedTechnicalCircular == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
			{
				var request = new LinkedDocumentManagerRequest()
				{
					VesselId = _vesselId,
					LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
					VlkIdAssociationType = VesselModuleAssociationType.MarineCopyCorrectiveAction.GetKeyValue(),
					LinkedTable = VesselModuleAssociationTable.FIH.GetKeyValue()
				};
				List<LinkedDocumentManagerResponse> responses = null;
				try
				{
					responses = await VMService.DataService.DocumentManagerAPI.GetLinkedDocumentManagerDetails(request, token);
				}
				catch (OperationCanceledException)
				{ }

				if (responses != null && responses.Any())
				{
					MarineCorrectiveAction.LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
					MarineCorrectiveAction.LinkedTechnicalCircular.AddRange(responses.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext)
					{
						OnDeletedChanged = UpdateLinksCount
					}));
				}
			}
		}

		/// <summary>
		/// Loads linked defects through the marine API. The request uses a SourceIds list holding
		/// the single MacId instead of a single SourceId.
		/// </summary>
		private async Task GetLinkedDefectDetails(CancellationToken token)
		{
			if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) && MarineCorrectiveAction.LinkedDefects == null)
			{
				if(MarineCorrectiveAction.LinkedDefects == null)
				{
					MarineCorrectiveAction.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
				}
				AddIsBusy();
				// Starts as an empty list; if the call is cancelled it stays empty and nothing is
				// added.
				List<LinkedDefectWorkOrderDetail> response = new List<LinkedDefectWorkOrderDetail>();
				EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
				{
					VesselId = _vesselId,
					SourceName = VesselModuleAssociationTable.FIH.GetKeyValue(),
					RelatedToName = VesselModuleAssociationTable.UDH.GetKeyValue(),
					AssociationTypeId = VesselModuleAssociationType.MarineFindingCorrectiveActionDefect.GetKeyValue(),
					SourceIds = new List<string>() { MarineCorrectiveAction.MacId },
					IsSource = false,
				};
				try
				{
					response = await VMService.DataService.SSMarineAPI.GetLinkedDefectWorkOrders(request, token);
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}

				if (response != null && response.Any())
				{
					MarineCorrectiveAction.LinkedDefects.AddRange(response.Select(defect => new LinkedDefectWorkOrderDetailViewModel(defect, NavigationContext)
					{
						VesselId = _vesselId,
						OnDeletedChanged = UpdateLinksCount
					}));
				}
			}
		}

		/// <summary>
		/// Runs the vessel header refresh and the finding lookup concurrently under one busy scope,
		/// and swallows cancellation.
		/// </summary>
		private async Task LoadHeaderData()
		{
			AddIsBusy();
			try
			{
				var token = GetCurrentCancellationToken();
				await Task.WhenAll(
					GetVesselHeaderDetail(),
					GetFindingDetails(token)
				);
			}
			catch (OperationCanceledException) { }
			finally { RemoveIsBusy(); }
		}

		/// <summary>
		/// Reuses the existing header view model across refreshes and only points it at the current
		/// vessel id before refreshing. After the refresh it captures the vessel name for later
		/// drill items.
		/// </summary>
		private async Task GetVesselHeaderDetail()
		{
			if (VesselHeaderDetail == null)
			{
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}

			VesselHeaderDetail.VesselId = _vesselId;
			AddIsBusy();
			// This refresh is not given the cancellation token used by the other loads.
			await VesselHeaderDetail.RefreshDetail();
			RemoveIsBusy();
			if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
			{
				_vesselName = VesselHeaderDetail.VesselDetail.Name;
			}
		}

		/// <summary>
		/// Fetches the finding only when a finding id is known and the parameters did not already
		/// supply Detail. A cancelled request leaves Detail null.
		/// </summary>
		private async Task GetFindingDetails(CancellationToken token)
		{

			if (!string.IsNullOrWhiteSpace(_findingId) && Detail == null)
			{
				var request = new InspectionFindingDetailRequest()
				{
					VesselId = _vesselId,
					InspectionId = _inspectionId,
					FindingId = _findingId
				};
				AddIsBusy();
				try
				{
					Detail = await VMService.DataService.InspectionManagerAPI.GetInspectionFindingDetail(request, token);
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}

			}

		}

		/// <summary>
		/// Cleans up the header and action child view models and clears their backing fields
		/// directly, so no property-change notifications fire, before the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}

			if (_marineCorrectiveAction != null)
			{
				_marineCorrectiveAction.Cleanup();
				_marineCorrectiveAction = null;
			}
			base.Cleanup();
		}
	}
}
