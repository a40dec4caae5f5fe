/*
 * Wraps one defect linked to a project for display as a list row. Vessel id, defect ids and
 * number, status, dates, category, system areas, priority and AccId are read from and written to
 * the wrapped model entity; vessel name, CmpId and technical office live only on the wrapper.
 * Entity-backed setters follow a change-only pattern: an optional Changing hook, a value
 * comparison, then an entity write plus dirty mark on a real change, followed by change
 * notification. Two lazily created commands let the row navigate either to the defect manager for
 * this defect or to its vessel, each acting only when the ids it needs are present. Cleanup drops
 * both cached commands before the base cleanup.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Marine;
using CPMSCommonContracts = EvraTo.DataServices.Shared.Contracts.Common;
using Model=EvraTo.Framework.Common.Model.Marine.ProjectList;
using System;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Marine;

using Contracts = EvraTo.Contracts;


using EvraTo.Contracts.Custom.Catalogue;
using System.Windows.Controls;


namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
	public partial class ProjectLinkedDefectDetailsViewModel: BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedDefectDetails>
	{
		#region Data Members

		/// <summary>
		/// Display-only values kept in fields on the wrapper, not on Entity; setting them does not
		/// call AddConditionalIsDirty, so they never change the dirty state.
		/// </summary>
		private string _vesselName;

		private string _cmpId;
		private string _technicalOffice;

		/// <summary>
		/// Created on first read of the matching command property and cached from then on; Cleanup
		/// resets both to null.
		/// </summary>
		private RelayCommand _navigateToDefectLinkCommand;
		private RelayCommand _navigateVesselCommand;

		#endregion

		#region Wrapped Properties

		public System.String VesId
		{
			get
			{
				return (Entity == null ? null : Entity.vesId);
			}
			// The setter does nothing without an entity. The Changing hook can rewrite value by
			// ref. Only a value that differs from the stored one is written, marks the record
			// dirty and fires the Changed hook, but notification is raised on every assignment
			// while an entity exists.
			set
			{
				if (Entity != null)
				{
					OnvesIdChanging(ref value);
					if (!object.Equals(Entity.vesId, value))
					{
						Entity.vesId = value;
						AddConditionalIsDirty();
						OnvesIdChanged();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}


		/// <summary>
		/// Together with VesId, a non-blank value here is required before NavigateToDefectLink does
		/// anything, and it is passed to the defect manager alongside the request.
		/// </summary>
		public System.String DwoId
		{
			get
			{
				return (Entity == null ? null : Entity.dwoId);
			}
			set
			{
				if (Entity != null)
				{
					OndwoIdChanging(ref value);
					if (!object.Equals(Entity.dwoId, value))
					{
						Entity.dwoId = value;
						AddConditionalIsDirty();
						OndwoIdChanged();
					}
					RaisePropertyChanged(() => DwoId);
				}
			}
		}


		public System.String DefectName
		{
			get
			{
				return (Entity == null ? null : Entity.defectName);
			}
			set
			{
				if (Entity != null)
				{
					OndefectNameChanging(ref value);
					if (!object.Equals(Entity.defectName, value))
					{
						Entity.defectName = value;
						AddConditionalIsDirty();
						OndefectNameChanged();
					}
					RaisePropertyChanged(() => DefectName);
				}
			}
		}


		/// <summary>
		/// Copied into the work-basket request built by NavigateToDefectLink; it is not checked
		/// there, so a null or blank number is passed through as is.
		/// </summary>
		public System.String DefectNumber
		{
			get
			{
				return (Entity == null ? null : Entity.defectNumber);
			}
			set
			{
				if (Entity != null)
				{
					OndefectNumberChanging(ref value);
					if (!object.Equals(Entity.defectNumber, value))
					{
						Entity.defectNumber = value;
						AddConditionalIsDirty();
						OndefectNumberChanged();
					}
					RaisePropertyChanged(() => DefectNumber);
				}
			}
		}


		public System.String StatusId
		{
			get
			{
				return (Entity == null ? null : Entity.statusId);
			}
			set
			{
				if (Entity != null)
				{
					OnstatusIdChanging(ref value);
					if (!object.Equals(Entity.statusId, value))
					{
						Entity.statusId = value;
						AddConditionalIsDirty();
						OnstatusIdChanged();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}


		public System.String Status
		{
			get
			{
				return (Entity == null ? null : Entity.status);
			}
			set
			{
				if (Entity != null)
				{
					OnstatusChanging(ref value);
					if (!object.Equals(Entity.status, value))
					{
						Entity.status = value;
						AddConditionalIsDirty();
						OnstatusChanged();
					}
					RaisePropertyChanged(() => Status);
				}
			}
		}


		public System.String StatusShortCode
		{
			get
			{
				return (Entity == null ? null : Entity.statusShortCode);
			}
			set
			{
				if (Entity != null)
				{
					OnstatusShortCodeChanging(ref value);
					if (!object.Equals(Entity.statusShortCode, value))
					{
						Entity.statusShortCode = value;
						AddConditionalIsDirty();
						OnstatusShortCodeChanged();
					}
					RaisePropertyChanged(() => StatusShortCode);
				}
			}
		}


		/// <summary>
		/// Nullable: returns null both when there is no entity and when the entity holds no date.
		/// </summary>
		public System.DateTime? ReportedDate
		{
			get
			{
				return (Entity == null ? default(System.DateTime?) : Entity.reportedDate);
			}
			set
			{
				if (Entity != null)
				{
					OnreportedDateChanging(ref value);
					// object.Equals on two nullable DateTime values treats null as equal to null
					// and compares dates by ticks only, ignoring Kind, so reassigning the same
					// instant does not mark the record dirty.
					if (!object.Equals(Entity.reportedDate, value))
					{
						Entity.reportedDate = value;
						AddConditionalIsDirty();
						OnreportedDateChanged();
					}
					RaisePropertyChanged(() => ReportedDate);
				}
			}
		}


		public System.DateTime? EstimatedCompleteDate
		{
			get
			{
				return (Entity == null ? default(System.DateTime?) : Entity.estimatedCompleteDate);
			}
			set
			{
				if (Entity != null)
				{
					OnestimatedCompleteDateChanging(ref value);
					if (!object.Equals(Entity.estimatedCompleteDate, value))
					{
						Entity.estimatedCompleteDate = value;
						AddConditionalIsDirty();
						OnestimatedCompleteDateChanged();
					}
					RaisePropertyChanged(() => EstimatedCompleteDate);
				}
			}
		}


		public System.String Category
		{
			get
			{
				return (Entity == null ? null : Entity.category);
			}
			set
			{
				if (Entity != null)
				{
					OncategoryChanging(ref value);
					if (!object.Equals(Entity.category, value))
					{
						Entity.category = value;
						AddConditionalIsDirty();
						OncategoryChanged();
					}
					RaisePropertyChanged(() => Category);
				}
			}
		}


		public System.String SystemArea
		{
			get
			{
				return (Entity == null ? null : Entity.systemArea);
			}
			set
			{
				if (Entity != null)
				{
					OnsystemAreaChanging(ref value);
					if (!object.Equals(Entity.systemArea, value))
					{
						Entity.systemArea = value;
						AddConditionalIsDirty();
						OnsystemAreaChanged();
					}
					RaisePropertyChanged(() => SystemArea);
				}
			}
		}


		public System.String SubSystemArea
		{
			get
			{
				return (Entity == null ? null : Entity.subSystemArea);
			}
			set
			{
				if (Entity != null)
				{
					OnsubSystemAreaChanging(ref value);
					if (!object.Equals(Entity.subSystemArea, value))
					{
						Entity.subSystemArea = value;
						AddConditionalIsDirty();
						OnsubSystemAreaChanged();
					}
					RaisePropertyChanged(() => SubSystemArea);
				}
			}
		}


		public System.String SiteTypeDescription
		{
			get
			{
				return (Entity == null ? null : Entity.siteTypeDescription);
			}
			set
			{
				if (Entity != null)
				{
					OnsiteTypeDescriptionChanging(ref value);
					if (!object.Equals(Entity.siteTypeDescription, value))
					{
						Entity.siteTypeDescription = value;
						AddConditionalIsDirty();
						OnsiteTypeDescriptionChanged();
					}
					RaisePropertyChanged(() => SiteTypeDescription);
				}
			}
		}


		public System.String Priority
		{
			get
			{
				return (Entity == null ? null : Entity.priority);
			}
			set
			{
				if (Entity != null)
				{
					OnpriorityChanging(ref value);
					if (!object.Equals(Entity.priority, value))
					{
						Entity.priority = value;
						AddConditionalIsDirty();
						OnpriorityChanged();
					}
					RaisePropertyChanged(() => Priority);
				}
			}
		}


		public System.String AccId
		{
			get
			{
				return (Entity == null ? null : Entity.accId);
			}
			set
			{
				if (Entity != null)
				{
					OnaccIdChanging(ref value);
					if (!object.Equals(Entity.accId, value))
					{
						Entity.accId = value;
						AddConditionalIsDirty();
						OnaccIdChanged();
					}
					RaisePropertyChanged(() => AccId);
				}
			}
		}


		/// <summary>
		/// Becomes the display text of the vessel menu item sent to the defect manager; it is not
		/// validated before navigation.
		/// </summary>
		public String VesselName 
		{ 
			get{ return _vesselName; } 
			set{ Set(() => VesselName, ref _vesselName, value); } 
		}

		public String CmpId 
		{ 
			get{ return _cmpId; } 
			set{ Set(() => CmpId, ref _cmpId, value); } 
		}

		public String TechnicalOffice
		{
			get { return _technicalOffice; }
			set { Set(() => TechnicalOffice, ref _technicalOffice, value); }
		}
		#endregion

		#region Commands

		/// <summary>
		/// Built without a CanExecute predicate, so the command is always enabled; the blank-id
		/// checks happen inside NavigateToDefectLink instead.
		/// </summary>
		public RelayCommand NavigateToDefectLinkCommand
		{
			get { return _navigateToDefectLinkCommand ?? (_navigateToDefectLinkCommand = new RelayCommand(NavigateToDefectLink)); }
		}

		/// <summary>
		/// Also always enabled; NavigateVessel itself ignores the call when VesId is blank.
		/// </summary>
		public RelayCommand NavigateVesselCommand
		{
			get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// A fresh model instance is handed to the base, so each row starts over an empty record;
		/// OnCreated then runs before OnInitialised.
		/// </summary>
		public ProjectLinkedDefectDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty): 
			base(new EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedDefectDetails(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		#endregion
		#region Command Methods

		/// <summary>
		/// Does nothing unless both VesId and DwoId are non-blank, where whitespace counts as
		/// blank. Otherwise it sends three things to the defect manager navigation: a vessel menu
		/// item for VesId, a request holding VesId and the current DefectNumber, and DwoId as a
		/// separate argument.
		/// </summary>
		private void NavigateToDefectLink()
		{
            if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(DwoId))
            {
				var selectedItem = GetSelectedVesselMenuItem();
				EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest defectRequest = new
				Contracts.Custom.DefectManager.DefectWorkBasketResquest()
				{
					VesselId = VesId,
					DefectNumber = this.DefectNumber
				};
                base.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedItem, defectRequest, DwoId);
            }

		}

		/// <summary>
		/// Describes this row's vessel as a Vessel-type menu item, with VesselName as its text and
		/// VesId as its identifier; a new item is built on each call.
		/// </summary>
		private UserMenuItem GetSelectedVesselMenuItem()
		{
			return new UserMenuItem
			{
				DisplayText = VesselName,
				Identifier = VesId,
				UserMenuItemType = UserMenuItemType.Vessel
			};
		}

		/// <summary>
		/// Requires only a non-blank VesId; the navigation service receives just that id.
		/// </summary>
		private void NavigateVessel()
		{
			if(!string.IsNullOrWhiteSpace(VesId))
            {
				this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesId);
            }
		}
		#endregion
		/// <summary>
		/// Once the cached commands are released, a later read of either command property builds a
		/// new one; base.Cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			_navigateVesselCommand = null;
			_navigateToDefectLinkCommand = null;
			base.Cleanup();
		}
		/// <summary>
		/// Optional hooks around each entity-backed property; a call to a partial method without an
		/// implementing declaration has no effect.
		/// </summary>
		partial void OnvesIdChanging(ref System.String value);
		partial void OnvesIdChanged();
		partial void OndwoIdChanging(ref System.String value);
		partial void OndwoIdChanged();
		partial void OndefectNameChanging(ref System.String value);
		partial void OndefectNameChanged();
		partial void OndefectNumberChanging(ref System.String value);
		partial void OndefectNumberChanged();
		partial void OnstatusIdChanging(ref System.String value);
		partial void OnstatusIdChanged();
		partial void OnstatusChanging(ref System.String value);
		partial void OnstatusChanged();
		partial void OnstatusShortCodeChanging(ref System.String value);
		partial void OnstatusShortCodeChanged();
		partial void OnreportedDateChanging(ref System.DateTime? value);
		partial void OnreportedDateChanged();
		partial void OnestimatedCompleteDateChanging(ref System.DateTime? value);
		partial void OnestimatedCompleteDateChanged();
		partial void OncategoryChanging(ref System.String value);
		partial void OncategoryChanged();
		partial void OnsystemAreaChanging(ref System.String value);
		partial void OnsystemAreaChanged();
		partial void OnsubSystemAreaChanging(ref System.String value);
		partial void OnsubSystemAreaChanged();
		partial void OnsiteTypeDescriptionChanging(ref System.String value);
		partial void OnsiteTypeDescriptionChanged();
		partial void OnpriorityChanging(ref System.String value);
		partial void OnpriorityChanged();
		partial void OnaccIdChanging(ref System.String value);
		partial void OnaccIdChanged();
	}
}
