/*
 * Presents one corrective action raised against an inspection finding as a bindable, validated
 * object over a MarineCorrectiveActionDetail entity. Entity-backed properties read and write
 * straight through to the entity, and a real change marks the wrapper dirty, which in turn calls
 * the parent's OnValueChange callback. For an action that already has a MacId, the richest
 * constructor starts loading five kinds of linked records in parallel: requisitions, work orders,
 * drills, technical circulars and defects. Each loaded item calls SetCount when its deleted flag
 * changes, which keeps LinksCount equal to the number of non-deleted links. Validation rules read
 * view flags such as IsRankSelected, IsClosureView and IsReopenedView, so those flags decide which
 * fields are mandatory. Reopen details are fetched on demand through a command, and Cleanup tears
 * down every child collection.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using LinkedDefectWorkOrderDetail = EvraTo.Contracts.Custom.Common.LinkedDefectWorkOrderDetail;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
	/// <summary>
	/// InspectionFindingActionDetailViewModel ViewModel class.
	/// </summary>
	public class InspectionFindingActionDetailViewModel: BaseEntityWrapper<MarineCorrectiveActionDetail>
	{
		#region Properties

		/// <summary>
		/// Gets / Sets MacId
		/// </summary>
		public string MacId
		{
			// Every entity-backed property below uses the same read and write pattern, so this one
			// describes all of them.
			get
			{
				// When no entity is wrapped, the getter returns null instead of throwing, so a
				// binding shows an empty field.
				return this.Entity != null ? this.Entity.MacId : null;
			}
			// When Entity is null, the setter does nothing at all: it stores no value and raises
			// no notification.
			set
			{
				if (this.Entity != null)
				{
					// The Changing hook gets the value by ref, so it could replace the incoming
					// value before the comparison below. The hooks in this class are empty.
					OnMacIdChanging(ref value);

					// An equal value skips the dirty mark and the Changed hook. For example,
					// setting MacId to its current value leaves IsDirty untouched.
					if (!object.Equals(this.Entity.MacId, value))
					{
						this.Entity.MacId = value;
					
						// Passes the dirty mark through the base class. Its behaviour there
						// depends on the isStartMarkingDirty flag that the constructors pass to
						// the base.
						this.AddConditionalIsDirty();
						OnMacIdChanged();
					}
					// This runs outside the equality check, so PropertyChanged fires on every set
					// made while an entity exists, even when the value did not change.
					this.RaisePropertyChanged(() => this.MacId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets VesId
		/// </summary>
		public string VesId
		{
			get
			{
				// VesId becomes the VesselId of every linked-record request and of the
				// reopen-detail request. It is also copied onto each linked item that gets
				// created.
				return this.Entity != null ? this.Entity.VesId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVesIdChanging(ref value);

					if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
					
						this.AddConditionalIsDirty();
						OnVesIdChanged();
					}
					this.RaisePropertyChanged(() => this.VesId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets VlkIdSourceType
		/// </summary>
		public string VlkIdSourceType
		{
			get
			{
				return this.Entity != null ? this.Entity.VlkIdSourceType : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdSourceTypeChanging(ref value);

					if (!object.Equals(this.Entity.VlkIdSourceType, value))
					{
						this.Entity.VlkIdSourceType = value;
					
						this.AddConditionalIsDirty();
						OnVlkIdSourceTypeChanged();
					}
					this.RaisePropertyChanged(() => this.VlkIdSourceType);
				}
			}
		}

		/// <summary>
		/// Gets / Sets SourceId
		/// </summary>
		public string SourceId
		{
			get
			{
				// SourceId is sent as the FindingId when reopen details are requested.
				return this.Entity != null ? this.Entity.SourceId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnSourceIdChanging(ref value);

					if (!object.Equals(this.Entity.SourceId, value))
					{
						this.Entity.SourceId = value;
					
						this.AddConditionalIsDirty();
						OnSourceIdChanged();
					}
					this.RaisePropertyChanged(() => this.SourceId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets VlkIdResponsibility
		/// </summary>
		public string VlkIdResponsibility
		{
			get
			{
				// A blank VlkIdResponsibility fails validation. SetResponsibilityName leaves
				// Responsibility untouched in that case.
				return this.Entity != null ? this.Entity.VlkIdResponsibility : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdResponsibilityChanging(ref value);

					if (!object.Equals(this.Entity.VlkIdResponsibility, value))
					{
						this.Entity.VlkIdResponsibility = value;
					
						this.AddConditionalIsDirty();
						OnVlkIdResponsibilityChanged();
					}
					this.RaisePropertyChanged(() => this.VlkIdResponsibility);
				}
			}
		}

		/// <summary>
		/// Gets / Sets RankId
		/// </summary>
		public string RankId
		{
			get
			{
				// RankId is checked first when the responsibility display name is chosen, ahead of
				// RoleId and ThirdPartyPosition.
				return this.Entity != null ? this.Entity.RankId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnRankIdChanging(ref value);

					if (!object.Equals(this.Entity.RankId, value))
					{
						this.Entity.RankId = value;
					
						this.AddConditionalIsDirty();
						OnRankIdChanged();
					}
					this.RaisePropertyChanged(() => this.RankId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets RankName
		/// </summary>
		public string RankName
		{
			get
			{
				return this.Entity != null ? this.Entity.RankName : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnRankNameChanging(ref value);

					if (!object.Equals(this.Entity.RankName, value))
					{
						this.Entity.RankName = value;
					
						this.AddConditionalIsDirty();
						OnRankNameChanged();
					}
					this.RaisePropertyChanged(() => this.RankName);
				}
			}
		}

		/// <summary>
		/// Gets / Sets RoleId
		/// </summary>
		public string RoleId
		{
			get
			{
				return this.Entity != null ? this.Entity.RoleId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnRoleIdChanging(ref value);

					if (!object.Equals(this.Entity.RoleId, value))
					{
						this.Entity.RoleId = value;
					
						this.AddConditionalIsDirty();
						OnRoleIdChanged();
					}
					this.RaisePropertyChanged(() => this.RoleId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets RoleName
		/// </summary>
		public string RoleName
		{
			get
			{
				return this.Entity != null ? this.Entity.RoleName : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnRoleNameChanging(ref value);

					if (!object.Equals(this.Entity.RoleName, value))
					{
						this.Entity.RoleName = value;
					
						this.AddConditionalIsDirty();
						OnRoleNameChanged();
					}
					this.RaisePropertyChanged(() => this.RoleName);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ThirdPartyPosition
		/// </summary>
		public string ThirdPartyPosition
		{
			get
			{
				// ThirdPartyPosition is used directly as the display text when it is the only
				// responsibility field filled in.
				return this.Entity != null ? this.Entity.ThirdPartyPosition : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnThirdPartyPositionChanging(ref value);

					if (!object.Equals(this.Entity.ThirdPartyPosition, value))
					{
						this.Entity.ThirdPartyPosition = value;
					
						this.AddConditionalIsDirty();
						OnThirdPartyPositionChanged();
					}
					this.RaisePropertyChanged(() => this.ThirdPartyPosition);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ActionTitle
		/// </summary>
		public string ActionTitle
		{
			get
			{
				return this.Entity != null ? this.Entity.ActionTitle : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnActionTitleChanging(ref value);

					if (!object.Equals(this.Entity.ActionTitle, value))
					{
						this.Entity.ActionTitle = value;
					
						this.AddConditionalIsDirty();
						OnActionTitleChanged();
					}
					this.RaisePropertyChanged(() => this.ActionTitle);
				}
			}
		}

		/// <summary>
		/// Gets / Sets Description
		/// </summary>
		public string Description
		{
			get
			{
				return this.Entity != null ? this.Entity.Description : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDescriptionChanging(ref value);

					if (!object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
					
						this.AddConditionalIsDirty();
						OnDescriptionChanged();
					}
					this.RaisePropertyChanged(() => this.Description);
				}
			}
		}

		/// <summary>
		/// Gets / Sets DueDate
		/// </summary>
		public DateTime? DueDate
		{
			get
			{
				// DueDate is the one date that is always mandatory. The validation rule rejects
				// null whatever the view flags are.
				return this.Entity != null ? this.Entity.DueDate : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDueDateChanging(ref value);

					if (!object.Equals(this.Entity.DueDate, value))
					{
						this.Entity.DueDate = value;
					
						this.AddConditionalIsDirty();
						OnDueDateChanged();
					}
					this.RaisePropertyChanged(() => this.DueDate);
				}
			}
		}

		/// <summary>
		/// Gets / Sets CreatedDate
		/// </summary>
		public DateTime? CreatedDate
		{
			get
			{
				return this.Entity != null ? this.Entity.CreatedDate : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnCreatedDateChanging(ref value);

					if (!object.Equals(this.Entity.CreatedDate, value))
					{
						this.Entity.CreatedDate = value;
					
						this.AddConditionalIsDirty();
						OnCreatedDateChanged();
					}
					this.RaisePropertyChanged(() => this.CreatedDate);
				}
			}
		}

		/// <summary>
		/// Gets / Sets VlkIdStatus
		/// </summary>
		public string VlkIdStatus
		{
			get
			{
				// VlkIdStatus is compared with the key value of
				// CorrectiveActionStatus.ReopenMarine before reopen details are fetched.
				return this.Entity != null ? this.Entity.VlkIdStatus : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdStatusChanging(ref value);

					if (!object.Equals(this.Entity.VlkIdStatus, value))
					{
						this.Entity.VlkIdStatus = value;
					
						this.AddConditionalIsDirty();
						OnVlkIdStatusChanged();
					}
					this.RaisePropertyChanged(() => this.VlkIdStatus);
				}
			}
		}

		/// <summary>
		/// Gets / Sets Status
		/// </summary>
		public string Status
		{
			get
			{
				// Status is compared with the description of ReopenMarine by IsActionReopened. It
				// is a different string from the key that VlkIdStatus is checked against.
				return this.Entity != null ? this.Entity.Status : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnStatusChanging(ref value);

					if (!object.Equals(this.Entity.Status, value))
					{
						this.Entity.Status = value;
					
						this.AddConditionalIsDirty();
						OnStatusChanged();
					}
					this.RaisePropertyChanged(() => this.Status);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ClosureDate
		/// </summary>
		public DateTime? ClosureDate
		{
			get
			{
				return this.Entity != null ? this.Entity.ClosureDate : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnClosureDateChanging(ref value);

					if (!object.Equals(this.Entity.ClosureDate, value))
					{
						this.Entity.ClosureDate = value;
					
						this.AddConditionalIsDirty();
						OnClosureDateChanged();
					}
					this.RaisePropertyChanged(() => this.ClosureDate);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ClosedBy
		/// </summary>
		public string ClosedBy
		{
			get
			{
				return this.Entity != null ? this.Entity.ClosedBy : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnClosedByChanging(ref value);

					if (!object.Equals(this.Entity.ClosedBy, value))
					{
						this.Entity.ClosedBy = value;
					
						this.AddConditionalIsDirty();
						OnClosedByChanged();
					}
					this.RaisePropertyChanged(() => this.ClosedBy);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ClosureComments
		/// </summary>
		public string ClosureComments
		{
			get
			{
				return this.Entity != null ? this.Entity.ClosureComments : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnClosureCommentsChanging(ref value);

					if (!object.Equals(this.Entity.ClosureComments, value))
					{
						// Setting ClosureComments is the one setter with a side effect. It
						// recomputes comment visibility, but only when the text actually changed.
						this.Entity.ClosureComments = value;
					
						// Whitespace-only comments count as empty. For example, "  " makes
						// IsCommentVisible false.
						this.IsCommentVisible = !string.IsNullOrWhiteSpace(this.Entity.ClosureComments);
						
						this.AddConditionalIsDirty();
						OnClosureCommentsChanged();
					}
					this.RaisePropertyChanged(() => this.ClosureComments);
				}
			}
		}

		/// <summary>
		/// Gets / Sets IsDeleted
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				// With no entity, IsDeleted reads as false.
				return this.Entity != null ? this.Entity.IsDeleted : false;
			}
			set
			{
				if (this.Entity != null)
				{
					OnIsDeletedChanging(ref value);

					if (!object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
					
						this.AddConditionalIsDirty();
						OnIsDeletedChanged();
					}
					this.RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}

		/// <summary>
		/// Gets / Sets LinksCount
		/// </summary>
		public int LinksCount
		{
			get
			{
				// LinksCount reads 0 without an entity. Otherwise SetCount overwrites it from the
				// loaded collections.
				return this.Entity != null ? this.Entity.LinksCount : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnLinksCountChanging(ref value);

					if (!object.Equals(this.Entity.LinksCount, value))
					{
						this.Entity.LinksCount = value;
					
						this.AddConditionalIsDirty();
						OnLinksCountChanged();
					}
					this.RaisePropertyChanged(() => this.LinksCount);
				}
			}
		}

		/// <summary>
		/// Gets / Sets RowIdentifier
		/// </summary>
		public Guid RowIdentifier
		{
			get
			{
				// Without an entity, RowIdentifier is Guid.Empty.
				return this.Entity != null ? this.Entity.RowIdentifier : default(Guid);
			}
			set
			{
				if (this.Entity != null)
				{
					OnRowIdentifierChanging(ref value);

					if (!object.Equals(this.Entity.RowIdentifier, value))
					{
						this.Entity.RowIdentifier = value;
					
						this.AddConditionalIsDirty();
						OnRowIdentifierChanged();
					}
					this.RaisePropertyChanged(() => this.RowIdentifier);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ModuleAssociations
		/// </summary>
		public List<VesModuleAssociationDetail> ModuleAssociations
		{
			get
			{
				return this.Entity != null ? this.Entity.ModuleAssociations : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnModuleAssociationsChanging(ref value);

					// List<T> does not override Equals, so this check compares references. Adding
					// to or removing from the same list instance in place does not mark the
					// wrapper dirty; only assigning a different list does.
					if (!object.Equals(this.Entity.ModuleAssociations, value))
					{
						this.Entity.ModuleAssociations = value;
					
						this.AddConditionalIsDirty();
						OnModuleAssociationsChanged();
					}
					this.RaisePropertyChanged(() => this.ModuleAssociations);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ReopenReason
		/// </summary>
		public string ReopenReason
		{
			get
			{
				return this.Entity != null ? this.Entity.ReopenReason : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnReopenReasonChanging(ref value);

					if (!object.Equals(this.Entity.ReopenReason, value))
					{
						this.Entity.ReopenReason = value;
					
						this.AddConditionalIsDirty();
						OnReopenReasonChanged();
					}
					this.RaisePropertyChanged(() => this.ReopenReason);
				}
			}
		}

		/// <summary>
		/// Gets / Sets StatusColor
		/// </summary>
		public string StatusColor
		{
			get
			{
				return this.Entity != null ? this.Entity.StatusColor : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnStatusColorChanging(ref value);

					if (!object.Equals(this.Entity.StatusColor, value))
					{
						this.Entity.StatusColor = value;
					
						this.AddConditionalIsDirty();
						OnStatusColorChanged();
					}
					this.RaisePropertyChanged(() => this.StatusColor);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ActionTypeId
		/// </summary>
		public string ActionTypeId
		{
			get
			{
				return this.Entity != null ? this.Entity.ActionTypeId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnActionTypeIdChanging(ref value);

					if (!object.Equals(this.Entity.ActionTypeId, value))
					{
						this.Entity.ActionTypeId = value;
					
						this.AddConditionalIsDirty();
						OnActionTypeIdChanged();
					}
					this.RaisePropertyChanged(() => this.ActionTypeId);
				}
			}
		}

		/// <summary>
		/// Gets / Sets ActionType
		/// </summary>
		public string ActionType
		{
			get
			{
				return this.Entity != null ? this.Entity.ActionType : null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnActionTypeChanging(ref value);

					if (!object.Equals(this.Entity.ActionType, value))
					{
						this.Entity.ActionType = value;
					
						this.AddConditionalIsDirty();
						OnActionTypeChanged();
					}
					this.RaisePropertyChanged(() => this.ActionType);
				}
			}
		}

		/// <summary>
		/// This view-only flag, like the others backed by private fields below, is not stored on
		/// the entity. Set raises PropertyChanged only when the value changes. IsRankSelected makes
		/// RankId mandatory in validation.
		/// </summary>
		private bool _isRankSelected;
		/// <summary>
		/// Gets/ Sets IsRankSelected
		/// </summary>
		public bool IsRankSelected
		{
			get
			{
				return _isRankSelected;
			}
			set
			{
				Set(() => IsRankSelected, ref _isRankSelected, value);
			}
		}

		/// <summary>
		/// When true, RoleId must be non-blank to pass validation.
		/// </summary>
		private bool _isRoleSelected;
		/// <summary>
		/// Gets/ Sets IsRoleSelected
		/// </summary>
		public bool IsRoleSelected
		{
			get
			{
				return _isRoleSelected;
			}
			set
			{
				Set(() => IsRoleSelected, ref _isRoleSelected, value);
			}
		}

		/// <summary>
		/// When true, ThirdPartyPosition must be non-blank to pass validation.
		/// </summary>
		private bool _isPositionSelected;
		/// <summary>
		/// Gets/ Sets IsPositionSelected
		/// </summary>
		public bool IsPositionSelected
		{
			get
			{
				return _isPositionSelected;
			}
			set
			{
				Set(() => IsPositionSelected, ref _isPositionSelected, value);
			}
		}

		/// <summary>
		/// Holds display text chosen by SetResponsibilityName. Changing it neither marks the
		/// wrapper dirty nor touches the entity.
		/// </summary>
		private string _responsibility;
		/// <summary>
		/// Gets/ Sets Responsibility
		/// </summary>
		public string Responsibility
		{
			get
			{
				return _responsibility;
			}
			set
			{
				Set(() => Responsibility, ref _responsibility, value);
			}
		}

		/// <summary>
		/// When true, ClosureDate and ClosureComments become mandatory.
		/// </summary>
		private bool _isClosureView;
		/// <summary>
		/// Gets/ Sets IsCloseureView
		/// </summary>
		public bool IsClosureView
		{
			get
			{
				return _isClosureView;
			}
			set
			{
				Set(() => IsClosureView, ref _isClosureView, value);
			}
		}

		/// <summary>
		/// Computed in OnInitialised and again in the ClosureComments setter.
		/// </summary>
		private bool _isCommentVisible;
		/// <summary>
		/// Gets/ Sets IsCommentVisible
		/// </summary>
		public bool IsCommentVisible
		{
			get
			{
				return _isCommentVisible;
			}
			set
			{
				Set(() => IsCommentVisible, ref _isCommentVisible, value);
			}
		}

		private DocumentDetailCollectionViewModel _actionAttachment;
		/// <summary>
		/// Gets/ Sets ActionAttachment
		/// </summary>
		public DocumentDetailCollectionViewModel ActionAttachment
		{
			get
			{
				return _actionAttachment;
			}
			set
			{
				// Set returns true only when the reference actually changed. A real change of
				// attachment collection therefore counts as an edit.
				if(this.Set(() => this.ActionAttachment, ref _actionAttachment, value))
				{
					this.AddConditionalIsDirty();
				}
			}
		}

		private DocumentDetailCollectionViewModel _actionClosureAttachment;
		/// <summary>
		/// Gets/ Sets ActionClosureAttachment
		/// </summary>
		public DocumentDetailCollectionViewModel ActionClosureAttachment
		{
			get
			{
				return _actionClosureAttachment;
			}
			set
			{
				if (this.Set(() => this.ActionClosureAttachment, ref _actionClosureAttachment, value))
				{
					this.AddConditionalIsDirty();
				}
			}
		}

		/// <summary>
		/// A null collection means the links have not been loaded yet. Each loader checks for null
		/// so that it runs only once.
		/// </summary>
		private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
		/// <summary>
		/// Gets/ Sets LinkedRequisition
		/// </summary>
		public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
		{
			get
			{
				return _linkedRequisition;
			}
			set
			{
				// Swapping the collection here raises PropertyChanged but does not mark the
				// wrapper dirty.
				Set(() => LinkedRequisition, ref _linkedRequisition, value);
			}
		}

		private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _linkedWorkOrder;
		/// <summary>
		/// Gets/ Sets LinkedWorkOrder
		/// </summary>
		public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> LinkedWorkOrder
		{
			get
			{
				return _linkedWorkOrder;
			}
			set
			{
				Set(() => LinkedWorkOrder, ref _linkedWorkOrder, value);
			}
		}

		private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> _linkedDrills;

		/// <summary>
		/// Gets/ Sets LinkedDrills
		/// </summary>
		public SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> LinkedDrills
		{
			get
			{
				return _linkedDrills;
			}
			set
			{
				Set(() => LinkedDrills, ref _linkedDrills, value);
			}
		}

		private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> _linkedTechnicalCircular;
		/// <summary>
		/// Gets/ Sets LinkedTechnicalCircular
		/// </summary>
		public SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> LinkedTechnicalCircular
		{
			get
			{
				return _linkedTechnicalCircular;
			}
			set
			{
				Set(() => LinkedTechnicalCircular, ref _linkedTechnicalCircular, value);
			}
		}

		private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _linkedDefects;

		/// <summary>
		/// Gets/ Sets LinkedDefects
		/// </summary>
		public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> LinkedDefects
		{
			get
			{
				return _linkedDefects;
			}
			set
			{
				Set(() => LinkedDefects, ref _linkedDefects, value);
			}
		}

		/// <summary>
		/// Invoked from OnIsDirtyChanged so a container can react to edits. Cleanup clears it.
		/// </summary>
		public Action OnValueChange;
		/// <summary>
		/// Passed to the links dialog. Only the richest constructor sets it, so it is null after
		/// any other constructor.
		/// </summary>
		public InspectionFindingDetail FindingDetail;
		/// <summary>
		/// Passed to the links dialog as the inspection type. Like FindingDetail, only the richest
		/// constructor sets it.
		/// </summary>
		public string InspectionTypeName;
		/// <summary>
		/// Called once LoadLinksData has finished, including after a cancellation.
		/// </summary>
		private Action _onLinksDataLoaded;
		/// <summary>
		/// When true, ReopenReason becomes mandatory.
		/// </summary>
		private bool _isReopenedView;
		/// <summary>
		/// Gets/ Sets IsReopenedView
		/// </summary>
		public bool IsReopenedView
		{
			get
			{
				return _isReopenedView;
			}
			set
			{
				Set(() => IsReopenedView, ref _isReopenedView, value);
			}
		}
		/// <summary>
		/// The property is re-evaluated on every read and stores the result in this field. It is
		/// true only when an entity exists and Status equals the ReopenMarine description.
		/// </summary>
		private bool _isActionReopened;
		/// <summary>
		/// Gets IsActionReopened
		/// </summary>
		public bool IsActionReopened => this._isActionReopened = this.Entity != null && this.Entity.Status == EnumsHelper.GetDescription(CorrectiveActionStatus.ReopenMarine);

		/// <summary>
		/// Stays null until the reopen request succeeds. Once it is non-null, the command does not
		/// fetch again.
		/// </summary>
		private FindingActionReopenDetailResponse _reopenDetails;
		/// <summary>
		/// Gets/ Sets ReopenDetails
		/// </summary>
		public FindingActionReopenDetailResponse ReopenDetails
		{
			get
			{
				return _reopenDetails;
			}
			set
			{
				Set(() => ReopenDetails, ref _reopenDetails, value);
			}
		}
		/// <summary>
		/// This busy flag is separate from the AddIsBusy/RemoveIsBusy pair and covers only the
		/// reopen-detail call.
		/// </summary>
		private bool _isVCallOutBusy;
		/// <summary>
		/// Gets/ Sets IsVCallOutBusy
		/// </summary>
		public bool IsVCallOutBusy
		{
			get
			{
				return _isVCallOutBusy;
			}
			set
			{
				// Raises PropertyChanged only on a real change.
				Set(() => IsVCallOutBusy, ref _isVCallOutBusy, value);
			}
		}
		#endregion

		/// <summary>
		/// Sub Ship Detail Record View Model Constructor
		/// </summary>
		public InspectionFindingActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Sub Ship Detail Record View Model Constructor
		/// </summary>
		public InspectionFindingActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			// Partial calls
			OnInitialised();
		}

        /// <summary>
        /// Sub Ship Detail Record View Model Constructor
        /// </summary>
        public InspectionFindingActionDetailViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Sub Ship Detail Record View Model Constructor
		/// </summary>
		public InspectionFindingActionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineCorrectiveActionDetail(), context, true , isStartMarkingDirty, true)
		{
			// Partial calls
			OnCreated();
			// On this new-entity path the base receives a fresh MarineCorrectiveActionDetail with
			// true as its third argument, while the existing-entity path passes false. OnCreated
			// runs before OnInitialised.
			OnInitialised();
		}

		/// <summary>
		/// InspectionFindingActionDetailViewModel Constructor
		/// </summary>
		public InspectionFindingActionDetailViewModel()
		{
		}

		/// <summary>
		/// Element View Model Constructor
		/// </summary>
		public InspectionFindingActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context, Action onLinksDataLoaded, InspectionFindingDetail findingDetail, string inspectionTypeName)
			: this(entity, context)
		{
			// The base constructor chain, including OnInitialised, has already run. The validation
			// rules and responsibility name therefore exist before these fields are set.
			InspectionTypeName = inspectionTypeName;
			FindingDetail = findingDetail;
			// The callback is stored before loading starts, so it is there when LoadLinksData
			// reaches its end.
			_onLinksDataLoaded = onLinksDataLoaded;
			// A new action with no MacId has nothing linked, so no requests are made for it.
			if (!string.IsNullOrWhiteSpace(this.MacId))
			{
				// The returned task is not awaited. The constructor returns at once and the
				// requests carry on in the background.
				LoadLinksData();
			}
		}

		/// <summary>
		/// On Created Partial Method.
		/// </summary>
		public void OnCreated()
		{
		}

		/// <summary>
		/// On Initialised Partial Method.
		/// </summary>
		public void OnInitialised()
		{
			// Needed because the ClosureComments setter updates visibility only when the text
			// changes. Values that arrive with the entity would otherwise leave the comment
			// hidden.
			IsCommentVisible = !string.IsNullOrWhiteSpace(ClosureComments);
			// The rules are lambdas, so they read the current flags and values each time
			// validation runs, not the values at registration.
			CreateValidation();
			// Gives Responsibility its first value from whichever of rank, role or third-party
			// position the entity already holds.
			SetResponsibilityName();
			// IsActionReopened has no setter, so its notification is raised here once the entity
			// is in place.
			RaisePropertyChanged(() => IsActionReopened);
		}

		#region Property Changing / Changed Methods

		/// <summary>
		/// MacId Changing Partial Method
		/// </summary>
		public void OnMacIdChanging(ref string value)
		{
		}
		/// <summary>
		/// MacId Changed Partial Method
		/// </summary>
		public void OnMacIdChanged()
		{
		}

		/// <summary>
		/// VesId Changing Partial Method
		/// </summary>
		public void OnVesIdChanging(ref string value)
		{
		}
		/// <summary>
		/// VesId Changed Partial Method
		/// </summary>
		public void OnVesIdChanged()
		{
		}

		/// <summary>
		/// VlkIdSourceType Changing Partial Method
		/// </summary>
		public void OnVlkIdSourceTypeChanging(ref string value)
		{
		}
		/// <summary>
		/// VlkIdSourceType Changed Partial Method
		/// </summary>
		public void OnVlkIdSourceTypeChanged()
		{
		}

		/// <summary>
		/// SourceId Changing Partial Method
		/// </summary>
		public void OnSourceIdChanging(ref string value)
		{
		}
		/// <summary>
		/// SourceId Changed Partial Method
		/// </summary>
		public void OnSourceIdChanged()
		{
		}

		/// <summary>
		/// VlkIdResponsibility Changing Partial Method
		/// </summary>
		public void OnVlkIdResponsibilityChanging(ref string value)
		{
		}
		/// <summary>
		/// VlkIdResponsibility Changed Partial Method
		/// </summary>
		public void OnVlkIdResponsibilityChanged()
		{
		}

		/// <summary>
		/// RankId Changing Partial Method
		/// </summary>
		public void OnRankIdChanging(ref string value)
		{
		}
		/// <summary>
		/// RankId Changed Partial Method
		/// </summary>
		public void OnRankIdChanged()
		{
		}

		/// <summary>
		/// RankName Changing Partial Method
		/// </summary>
		public void OnRankNameChanging(ref string value)
		{
		}
		/// <summary>
		/// RankName Changed Partial Method
		/// </summary>
		public void OnRankNameChanged()
		{
		}

		/// <summary>
		/// RoleId Changing Partial Method
		/// </summary>
		public void OnRoleIdChanging(ref string value)
		{
		}
		/// <summary>
		/// RoleId Changed Partial Method
		/// </summary>
		public void OnRoleIdChanged()
		{
		}

		/// <summary>
		/// RoleName Changing Partial Method
		/// </summary>
		public void OnRoleNameChanging(ref string value)
		{
		}
		/// <summary>
		/// RoleName Changed Partial Method
		/// </summary>
		public void OnRoleNameChanged()
		{
		}

		/// <summary>
		/// ThirdPartyPosition Changing Partial Method
		/// </summary>
		public void OnThirdPartyPositionChanging(ref string value)
		{
		}
		/// <summary>
		/// ThirdPartyPosition Changed Partial Method
		/// </summary>
		public void OnThirdPartyPositionChanged()
		{
		}

		/// <summary>
		/// ActionTitle Changing Partial Method
		/// </summary>
		public void OnActionTitleChanging(ref string value)
		{
		}
		/// <summary>
		/// ActionTitle Changed Partial Method
		/// </summary>
		public void OnActionTitleChanged()
		{
		}

		/// <summary>
		/// Description Changing Partial Method
		/// </summary>
		public void OnDescriptionChanging(ref string value)
		{
		}
		/// <summary>
		/// Description Changed Partial Method
		/// </summary>
		public void OnDescriptionChanged()
		{
		}

		/// <summary>
		/// DueDate Changing Partial Method
		/// </summary>
		public void OnDueDateChanging(ref DateTime? value)
		{
		}
		/// <summary>
		/// DueDate Changed Partial Method
		/// </summary>
		public void OnDueDateChanged()
		{
		}

		/// <summary>
		/// CreatedDate Changing Partial Method
		/// </summary>
		public void OnCreatedDateChanging(ref DateTime? value)
		{
		}
		/// <summary>
		/// CreatedDate Changed Partial Method
		/// </summary>
		public void OnCreatedDateChanged()
		{
		}

		/// <summary>
		/// VlkIdStatus Changing Partial Method
		/// </summary>
		public void OnVlkIdStatusChanging(ref string value)
		{
		}
		/// <summary>
		/// VlkIdStatus Changed Partial Method
		/// </summary>
		public void OnVlkIdStatusChanged()
		{
		}

		/// <summary>
		/// Status Changing Partial Method
		/// </summary>
		public void OnStatusChanging(ref string value)
		{
		}
		/// <summary>
		/// Status Changed Partial Method
		/// </summary>
		public void OnStatusChanged()
		{
		}

		/// <summary>
		/// ClosureDate Changing Partial Method
		/// </summary>
		public void OnClosureDateChanging(ref DateTime? value)
		{
		}
		/// <summary>
		/// ClosureDate Changed Partial Method
		/// </summary>
		public void OnClosureDateChanged()
		{
		}

		/// <summary>
		/// ClosedBy Changing Partial Method
		/// </summary>
		public void OnClosedByChanging(ref string value)
		{
		}
		/// <summary>
		/// ClosedBy Changed Partial Method
		/// </summary>
		public void OnClosedByChanged()
		{
		}

		/// <summary>
		/// ClosureComments Changing Partial Method
		/// </summary>
		public void OnClosureCommentsChanging(ref string value)
		{
		}
		/// <summary>
		/// ClosureComments Changed Partial Method
		/// </summary>
		public void OnClosureCommentsChanged()
		{
		}

		/// <summary>
		/// IsDeleted Changing Partial Method
		/// </summary>
		public void OnIsDeletedChanging(ref bool value)
		{
		}
		/// <summary>
		/// IsDeleted Changed Partial Method
		/// </summary>
		public void OnIsDeletedChanged()
		{
		}

		/// <summary>
		/// LinksCount Changing Partial Method
		/// </summary>
		public void OnLinksCountChanging(ref int value)
		{
		}
		/// <summary>
		/// LinksCount Changed Partial Method
		/// </summary>
		public void OnLinksCountChanged()
		{
		}

		/// <summary>
		/// RowIdentifier Changed Partial Method
		/// </summary>
		private void OnRowIdentifierChanged()
		{
		}
		/// <summary>
		/// RowIdentifier Changing Partial Method
		/// </summary>
		private void OnRowIdentifierChanging(ref Guid value)
		{
		}

		/// <summary>
		/// ModuleAssociations Changed Partial Method
		/// </summary>
		private void OnModuleAssociationsChanged()
		{
		}
		/// <summary>
		/// ModuleAssociations Changing Partial Method
		/// </summary>
		private void OnModuleAssociationsChanging(ref List<VesModuleAssociationDetail> value)
		{
		}

		/// <summary>
		/// ReopenReason Changing Partial Method
		/// </summary>
		private void OnReopenReasonChanging(ref string value)
		{
		}
		/// <summary>
		/// ReopenReason Changed Partial Method
		/// </summary>
		private void OnReopenReasonChanged()
		{
		}

		/// <summary>
		/// StatusColor Changing Partial Method
		/// </summary>
		private void OnStatusColorChanging(ref string value)
		{
		}
		/// <summary>
		/// StatusColor Changed Partial Method
		/// </summary>
		private void OnStatusColorChanged()
		{
		}

		/// <summary>
		/// ActionTypeId Changing Partial Method
		/// </summary>
		private void OnActionTypeIdChanging(ref string value)
		{
		}
		/// <summary>
		/// ActionTypeId Changed Partial Method
		/// </summary>
		private void OnActionTypeIdChanged()
		{
		}

		/// <summary>
		/// ActionType Changing Partial Method
		/// </summary>
		private void OnActionTypeChanging(ref string value)
		{
		}
		/// <summary>
		/// ActionType Changed Partial Method
		/// </summary>
		private void OnActionTypeChanged()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Create Proterty Validation
		/// </summary>
		private void CreateValidation()
		{
			// Each rule returns an error message or null, and null means the property is valid.
			base.AddPropertyValidation(() => this.ActionTitle, () => string.IsNullOrWhiteSpace(ActionTitle) ? "Title cannot be blank." : null);
			base.AddPropertyValidation(() => this.VlkIdResponsibility, () => string.IsNullOrWhiteSpace(VlkIdResponsibility) ? "Responsibility is mandatory" : null);
			// Example: with IsRankSelected true and RankId "", the message is "Rank cannot be
			// blank.". With IsRankSelected false, the rule returns null whatever RankId holds.
			base.AddPropertyValidation(() => this.RankId, () => (IsRankSelected && string.IsNullOrWhiteSpace(RankId)) ? "Rank cannot be blank." : null);
			base.AddPropertyValidation(() => this.RoleId, () => (IsRoleSelected && string.IsNullOrWhiteSpace(RoleId)) ? "Role cannot be blank." : null);
			base.AddPropertyValidation(() => this.ThirdPartyPosition, () => (IsPositionSelected && string.IsNullOrWhiteSpace(ThirdPartyPosition)) ? "Third party position cannot be blank." : null);
			base.AddPropertyValidation(() => this.Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : null);
			// This rule is inverted compared with the others: a value present yields null, and a
			// missing date yields the message.
			base.AddPropertyValidation(() => this.DueDate, () => DueDate.HasValue ? null : "Due date is mandatory");
			// ClosureDate is checked only while IsClosureView is true. Outside the closure view a
			// missing date is accepted.
			base.AddPropertyValidation(() => this.ClosureDate, () => IsClosureView && !ClosureDate.HasValue ? "Closure date is mandatory" : null);
			// The interpolated literal produces the text "Closure Comments cannot be blank.".
			base.AddPropertyValidation(() => this.ClosureComments, () => IsClosureView && string.IsNullOrWhiteSpace(ClosureComments) ? $"{"Closure Comments"} cannot be blank." : null);
			// ReopenReason is required only in the reopen view.
			base.AddPropertyValidation(() => this.ReopenReason, () => IsReopenedView && string.IsNullOrWhiteSpace(ReopenReason) ? $"{"Reopen Reason"} cannot be blank." : null);
		}

		/// <summary>
		/// Set the name for the respective Responsibility
		/// </summary>
		public void SetResponsibilityName() 
		{
			// With no responsibility type set, Responsibility keeps whatever it held before.
			if (!string.IsNullOrWhiteSpace(this.VlkIdResponsibility))
			{
				// The order of precedence is rank, then role, then third-party position. For
				// example, with RankId "R1" and RoleId "X" both set, RankName is shown.
				if (!string.IsNullOrWhiteSpace(RankId))
				{
					Responsibility = RankName;
				}
				else if (!string.IsNullOrWhiteSpace(RoleId))
				{
					Responsibility = RoleName;
				}
				else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
				{
					Responsibility = ThirdPartyPosition;
				}
			}
		}

		/// <summary>
		/// SetCount Method
		/// </summary>
		public void SetCount()
		{
			// The count is reset before summing so repeated calls do not accumulate. Setting
			// LinksCount goes through the entity setter, so a changed total marks the wrapper
			// dirty.
			this.LinksCount = 0;
			// Collections that are null or not yet loaded add nothing. Example: two requisitions
			// with one deleted plus three live work orders give 1 + 3 = 4.
			if (this.LinkedRequisition != null && this.LinkedRequisition.Any())
				this.LinksCount = this.LinksCount + this.LinkedRequisition.Count(x => !x.IsDeleted);
			if (this.LinkedWorkOrder != null && this.LinkedWorkOrder.Any())
				this.LinksCount = this.LinksCount + this.LinkedWorkOrder.Count(x => !x.IsDeleted);
			if (this.LinkedDrills != null && this.LinkedDrills.Any())
				this.LinksCount = this.LinksCount + this.LinkedDrills.Count(x => !x.IsDeleted);
			if (this.LinkedTechnicalCircular != null && this.LinkedTechnicalCircular.Any())
				this.LinksCount = this.LinksCount + this.LinkedTechnicalCircular.Count(x => !x.IsDeleted);
			if (this.LinkedDefects != null && this.LinkedDefects.Any())
				this.LinksCount = this.LinksCount + this.LinkedDefects.Count(x => !x.IsDeleted);
			// Lets command CanExecute states refresh after the count changes.
			RaiseCommandChanges();
		}

		/// <summary>
		/// Load Links Data
		/// </summary>
		private async Task LoadLinksData()
		{
			// The busy mark is released in finally, so it is cleared even when a request throws.
			AddIsBusy();
			try
			{
				// All five loaders share one token, so cancelling it stops them together.
				var token = GetCurrentCancellationToken();

				// The five requests run concurrently. Each loader catches its own
				// OperationCanceledException. Any other exception escapes this method after the
				// finally block, and the callback is then not reached.
				await Task.WhenAll(GetLinkedRequisition(token),
								   GetLinkedWorkOrderList(token),
								   GetLinkedDrills(token),
								   GetLinkedTechnicalCircularList(token),
								   GetLinkedDefectDetails(token));
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// Runs after the busy mark is released, whether the loads finished or were cancelled.
			if (_onLinksDataLoaded != null)
			{
				_onLinksDataLoaded();
			}
		}

        /// <summary>
        /// Linked Requisition Lists
        /// </summary>
        /// <returns></returns>
        private async Task GetLinkedRequisition(System.Threading.CancellationToken token)
		{
			// The null test limits loading to a single run. The MacId test skips unsaved actions.
			if (this.LinkedRequisition == null && !string.IsNullOrWhiteSpace(this.MacId))
			{
				if (this.LinkedRequisition == null)
				{
					// The collection is created before the await. A second call arriving during
					// the request then sees a non-null collection and skips.
					this.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
				}
				// IsSource is false and the source side is the corrective-actions table, so the
				// service returns requisitions that this action is linked to.
				var request = new LinkedModuleDetailRequest
				{
					VesselId = VesId,
					IsSource = false,
					SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActions),
					SourceId = this.MacId,
					RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.SupplierRequisition),
					AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CorrectiveActionHasMaterialRequistion)
				};
				// Stays null if the call is cancelled, and the block below then adds nothing.
				List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
				AddIsBusy();
				try
				{
					linkedOrderRequisitionDetails = await this.VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				// The collection is checked again because Cleanup sets the field to null and could
				// run while the request is awaited.
				if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any() && this.LinkedRequisition != null)
				{
					// Each item receives SetCount as its OnDeletedChanged callback. Flagging a
					// linked requisition as deleted therefore recalculates LinksCount at once.
					this.LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext) {VesselId = VesId, OnDeletedChanged = SetCount}));
				}
			}
		}

		/// <summary>
		/// Load Linked WorkOrder  Lists
		/// </summary>
		/// <returns></returns>
		private async Task GetLinkedWorkOrderList(System.Threading.CancellationToken token)
		{
			// Same once-only and saved-only guard as the requisition loader.
			if (this.LinkedWorkOrder == null && !string.IsNullOrWhiteSpace(MacId))
			{
				if (this.LinkedWorkOrder == null)
				{
					// Unlike the requisition collection, this one is built with the
					// NavigationContext.
					this.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
				}
				// The related table here is machinery maintenance planning, and the association
				// type is corrective-action-has-work-order.
				var request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
				{
					AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CorrectiveActionHasWorkOrder),
					RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MachineryMaintenancePlanning),
					SourceId = this.MacId,
					SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActions),
					VesselId = VesId
				};
				// Stays null on cancellation, so nothing is added below.
				List<EvraTo.Contracts.Custom.Common.LinkedWorkOrderDetail> result = null;
				AddIsBusy();
				try
				{
					if (!string.IsNullOrWhiteSpace(this.MacId))
					{
						result = await this.VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
					}
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				if (result != null && result.Any() && this.LinkedWorkOrder != null)
				{
					// Items get SetCount and the vessel id, as in the other loaders.
					this.LinkedWorkOrder.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, this.NavigationContext) {OnDeletedChanged = this.SetCount, VesselId = this.VesId}));
				}
			}
		}

		/// <summary>
		/// Load Linked Drills Lists
		/// </summary>
		/// <returns></returns>
		private async Task GetLinkedDrills(System.Threading.CancellationToken token)
		{
			// Same once-only and saved-only guard.
			if (this.LinkedDrills == null && !string.IsNullOrWhiteSpace(MacId))
			{
				this.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
				List<LinkedDrillCampaignResponse> result = null;
				// Drills are requested by a list of linked primary keys that holds just this
				// MacId.
				var request = new LinkedDrillCampaignRequest
				{
					VesselId = this.VesId,
					LinkedPkIds = new List<string> {this.MacId},
					VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CorrectiveActionHasDrillCampaign),
					LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActions)
				};
				AddIsBusy();
				try
				{
					result = await this.VMService.DataService.SSDrillCampaignMaintainerAPI.GetLinkedDrillCampaignDetails(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				// The collection is checked again because Cleanup may have set it to null during
				// the await.
				if (result != null && result.Any() && this.LinkedDrills != null)
				{
					// The collection's own Cleanup is called before the new items are added.
					this.LinkedDrills.Cleanup();
					this.LinkedDrills.AddRange(result.Select(drill => new LinkedDrillCampaignResponseViewModel(drill, this.NavigationContext) {OnDeletedChanged = this.SetCount, VesselId = this.VesId}));
				}
			}
		}

		/// <summary>
		/// Load Linked Technical Circular
		/// </summary>
		/// <returns></returns>
		private async Task GetLinkedTechnicalCircularList(System.Threading.CancellationToken token)
		{
			// The guard matches the other loaders, but this collection is created only when
			// results arrive. An action with no circulars stays null, so a later call queries
			// again.
			if (this.LinkedTechnicalCircular == null && !string.IsNullOrWhiteSpace(MacId))
			{
				// The request has the same shape as the drill request, with the technical-circular
				// association type.
				var request = new LinkedDocumentManagerRequest
				{
					VesselId = this.VesId,
					LinkedPkIds = new List<string> {this.MacId},
					VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CorrectiveActionHasTechnicalCircular),
					LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActions)
				};
				// This loader does not call AddIsBusy, so the busy indicator does not cover it.
				List<LinkedDocumentManagerResponse> responses = null;
				try
				{
					responses = await this.VMService.DataService.DocumentManagerAPI.GetLinkedDocumentManagerDetails(request, token);
				}
				catch (OperationCanceledException)
				{				
				}
				if (responses != null && responses.Any())
				{
					// The collection is assigned with a new instance only when there is something
					// to show.
					LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
					// These items get SetCount but no vessel id.
					LinkedTechnicalCircular.AddRange(responses.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext) {OnDeletedChanged = SetCount}));
				}
			}
		}

		/// <summary>
		/// Load Linked Defects Lists
		/// </summary>
		/// <returns></returns>
		private async Task GetLinkedDefectDetails(System.Threading.CancellationToken token)
		{
			// Same guard as the others, with the two conditions in the opposite order.
			if (!string.IsNullOrWhiteSpace(this.MacId) && this.LinkedDefects == null)
			{
				if (this.LinkedDefects == null)
				{
					this.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
				}
				AddIsBusy();
				// Starts as an empty list, so a cancelled request leaves nothing to add.
				var response = new List<LinkedDefectWorkOrderDetail>();
				// Unlike the requisition request, defects are requested with SourceIds, a list
				// holding just this MacId.
				var request = new LinkedModuleDetailRequest
				{
					VesselId = this.VesId,
					SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActions),
					RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineComponentDefects),
					AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CorrectiveActionHasDefect),
					SourceIds = new List<string> {this.MacId},
					IsSource = false
				};
				try
				{
					response = await this.VMService.DataService.SSMarineAPI.GetLinkedDefectWorkOrders(request, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				// If the service returns null, the null check stops the AddRange.
				if (response != null && response.Any())
				{
					this.LinkedDefects.AddRange(response.Select(defect => new LinkedDefectWorkOrderDetailViewModel(defect, this.NavigationContext) {VesselId = this.VesId, OnDeletedChanged = this.SetCount}));
				}
			}
		}

		/// <summary>
		/// On Links Count
		/// </summary>
		/// <param name="detail"></param>
		private void LinksCountView(InspectionFindingActionDetailViewModel detail)
		{
			// The row the command was executed for goes to the dialog as the corrective action,
			// together with the parent finding and the inspection type name.
			var findingParameters = new FindingsDialogParameters()
			{
				MarineCorrectiveAction = detail,
				Detail = FindingDetail,
				InspectionType = InspectionTypeName
			};
			// Opens the dialog that lists this action's links.
			this.VMService.ModuleNavigationService.Inspection.NavigateToFindingsCorrectiveActionViewLinksDialogView(this.NavigationContext, findingParameters);
		}

		/// <summary>
		/// Get Finding Action Reopen Detail
		/// </summary>
		private void GetFindingActionReopenDetail()
		{
			// Fetches only once, and only when the status key marks the action as reopened. Any
			// other status makes the command do nothing.
			if (this.ReopenDetails == null && !string.IsNullOrWhiteSpace(VlkIdStatus) && VlkIdStatus == EnumsHelper.GetKeyValue(CorrectiveActionStatus.ReopenMarine))
			{
				// The current cancellation token is released and a fresh one is created before the
				// request starts.
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				// The task is not awaited, so the command returns at once. IsVCallOutBusy reports
				// progress meanwhile.
				GetFindingActionReopenDetail(token);
			}
		}

		/// <summary>
		/// Get Finding Action Reopen Detail
		/// </summary>
		private async Task GetFindingActionReopenDetail(CancellationToken token)
		{
			// Set before the request is built and cleared in finally, so the flag does not stay on
			// after a cancellation or an error.
			IsVCallOutBusy = true;
			var request = new FindingActionReopenDetailRequest
			{
				VesselId = VesId,
				MacId = MacId,
				FindingId = SourceId
			};
			try
			{
				// On cancellation ReopenDetails stays null, so running the command again retries
				// the request.
				ReopenDetails = await this.VMService.DataService.InspectionManagerAPI.GetFindingActionReopenDetail(request, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				IsVCallOutBusy = false;
			}
		}
		#endregion

		#region Commands

		/// <summary>
		/// The command parameter is typed as this view model, and it is usually the row being
		/// clicked.
		/// </summary>
		private RelayCommand<InspectionFindingActionDetailViewModel> _linksCountCommand;
		/// <summary>
		/// Gets the LinksCountCommand.
		/// LinksCountCommand Method
		/// </summary>
		public RelayCommand<InspectionFindingActionDetailViewModel> LinksCountCommand
		{
		    get
		    {
		  		// The command is created lazily on first access. Cleanup sets the field to null,
		  		// so a later access would create a new one.
		  		return _linksCountCommand
                    ?? (_linksCountCommand = new RelayCommand<InspectionFindingActionDetailViewModel>(LinksCountView));
		    }
		}

		private RelayCommand _getFindingActionReopenDetailCommand;
		/// <summary>
		/// Gets the GetFindingActionReopenDetailCommand.
		/// GetFindingActionReopenDetailCommand Method
		/// </summary>
		public RelayCommand GetFindingActionReopenDetailCommand
		{
		    get
		    {
		  		// Created lazily and bound to the parameterless overload, which applies the status
		  		// guard.
		  		return _getFindingActionReopenDetailCommand
                    ?? (_getFindingActionReopenDetailCommand = new RelayCommand(GetFindingActionReopenDetail));
		    }
		}
		#endregion

		#region Overrides

		/// <summary>
		/// On Is Dirty Changed Override
		/// </summary>
		protected override void OnIsDirtyChanged()
		{
			// The container is notified first, before the base handling runs.
			if (this.OnValueChange != null)
			{
				this.OnValueChange();
			}
			base.OnIsDirtyChanged();
		}

		/// <summary>
		/// Raise Command Changes Override
		/// </summary>
		protected override void RaiseCommandChanges()
		{
			// Adds nothing to the base behaviour. SetCount calls it after recounting.
			base.RaiseCommandChanges();
		}
		
		/// <summary>
		/// Cleanup Override
		/// </summary>
		public override void Cleanup()
		{
			// Detaching the callback stops a parent from being notified by an object that is being
			// torn down.
			if (this.OnValueChange != null)
			{
				this.OnValueChange = null;
			}
			if (this._responsibility != null)
			{
				// Cleared through the field, so no PropertyChanged is raised during teardown.
				this._responsibility = null;
			}
			if (this._actionAttachment != null)
			{
				// Each child collection is cleaned up before its reference is dropped, so its item
				// view models get their own Cleanup chance.
				this._actionAttachment.Cleanup();
				this._actionAttachment = null;
			}
			if (this._actionClosureAttachment != null)
			{
				this._actionClosureAttachment.Cleanup();
				this._actionClosureAttachment = null;
			}
			if (this._linkedRequisition != null)
			{
				// The loaders test these same fields for null after their awaits, which is why
				// setting them to null here stops late results from being added.
				this._linkedRequisition.Cleanup();
				this._linkedRequisition = null;
			}
			if (this._linkedWorkOrder != null)
			{
				this._linkedWorkOrder.Cleanup();
				this._linkedWorkOrder = null;
			}
			if (this._linkedDrills != null)
			{
				this._linkedDrills.Cleanup();
				this._linkedDrills = null;
			}
			if (this._linkedTechnicalCircular != null)
			{
				this._linkedTechnicalCircular.Cleanup();
				this._linkedTechnicalCircular = null;
			}
			if (this._linkedDefects != null)
			{
				this._linkedDefects.Cleanup();
				this._linkedDefects = null;
			}
			if (this._reopenDetails != null)
			{
				// Dropping the details means that a later command run would fetch them again.
				this._reopenDetails = null;
			}
			this._linksCountCommand = null;
			// The base Cleanup runs last, after every resource this class owns has been released.
			base.Cleanup();
		}
		#endregion
	}
}
