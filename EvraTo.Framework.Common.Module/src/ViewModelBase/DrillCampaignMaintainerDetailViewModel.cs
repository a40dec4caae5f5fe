/*
 * Wraps one DrillCampaignMaintainerDetail entity for display and editing. Most public properties
 * pass straight through to Entity: when Entity is null, reads return a default and writes are
 * ignored; otherwise a write marks the wrapper dirty only if the value changed, but always raises
 * PropertyChanged. Display-only state lives in private fields: the vessel group menu, the status
 * colour and the reported/total tracker text. LoadCurrentFilterCommand fetches the menu for DcdId
 * in the background the first time it is needed. OnInitialised derives the colour and tracker text
 * from the entity, and Cleanup drops the command and the menu list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Utility;
using VesselEnums = EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
	public partial class DrillCampaignMaintainerDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.DrillCampaign.DrillCampaignMaintainerDetail> {
		#region [SETUP]

		/// <summary>
		/// Null until a fetch completes; LoadCurrentFilter uses null to decide whether a fetch is
		/// still needed.
		/// </summary>
		private List<UserMenuItem> _vesselGroups;
		/// <summary>
		/// Stays Red until UpdateStatusCode runs.
		/// </summary>
		private KPI _statusColorCode = KPI.Red;
		/// <summary>
		/// Holds the "reported/total" text built in OnInitialised; it is not recomputed when either
		/// count changes later.
		/// </summary>
		private string _vesselTrackerCount;
		/// <summary>
		/// Created on the first read of LoadCurrentFilterCommand; Cleanup nulls it, so a later read
		/// builds a new command.
		/// </summary>
		private RelayCommand _loadCurrentFilterCommand;

		/// <summary>
		/// Gives null when IntervalValue is null or 0. Only exactly 1 takes the description as is;
		/// any other value appends "s". For example, 1 with "Week" gives "1 Week", and 3 gives "3
		/// Weeks". Changing IntervalValue or IntervalDescription raises no change notice for this
		/// property.
		/// </summary>
		public string IntervalToolTip {
			get {
				if (IntervalValue.GetValueOrDefault() != 0) {
					return IntervalValue.GetValueOrDefault().ToString() + " " + (IntervalValue.GetValueOrDefault() == 1 ? IntervalDescription : IntervalDescription + "s");
				}
				return null;
			}
		}

		/// <summary>
		/// Reads Entity without a null check, so it needs Entity to be set. A null Category gives
		/// false.
		/// </summary>
		public bool IsCampaign {
			get {
				return Entity.Category == DrillCampaignCategory.Campaign;
			}
		}

		/// <summary>
		/// Counts only the direct Children of each top-level item, not the top-level items
		/// themselves or deeper levels. A null list or null Children counts as 0. For example,
		/// groups with 3 and 0 children give 3. No change notice is raised for it when VesselGroups
		/// is replaced.
		/// </summary>
		public int TotalMenuItemsCount {
			get {
				return VesselGroups != null ? VesselGroups.Sum(menu => menu.Children != null ? menu.Children.Count : 0) : 0;
			}
		}

		public RelayCommand LoadCurrentFilterCommand {
			get {
				return _loadCurrentFilterCommand ?? (_loadCurrentFilterCommand = new RelayCommand(LoadCurrentFilter));
			}
		}

		/// <summary>
		/// A null or blank id does nothing and leaves VesselGroups untouched. The busy counter is
		/// raised before the call and lowered in finally, so the two stay paired even if the call
		/// throws.
		/// </summary>
		private async Task FetchVesselGroupsAsync(string dcdId, CancellationToken token) {
			if (!String.IsNullOrWhiteSpace(dcdId)) {
				List<UserMenuItem> response = null;
				AddIsBusy();
				try {
					// On cancellation response stays null. Other exceptions leave through the
					// finally without reaching the assignment below.
					response = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetMenuStructureByDcdId(dcdId, token);
				}
				catch (OperationCanceledException) { }
				finally {
					RemoveIsBusy();
				}

				// Runs after the await, so it also assigns null after a cancellation or a null
				// reply. That leaves VesselGroups null, and a later LoadCurrentFilter will try
				// again.
				VesselGroups = response;
			}
		}

		/// <summary>
		/// Fetches only while nothing is loaded; once VesselGroups is set, it is reused.
		/// </summary>
		private void LoadCurrentFilter() {
			if (VesselGroups == null) {
				// Releases the current token before creating the one this fetch uses.
				ReleaseCurrentCancelationToken();
				// The task is not awaited, so this returns before data arrives; the VesselGroups
				// change notice signals when it lands. A second call while a fetch is pending
				// starts another fetch, because VesselGroups is still null.
				var t = FetchVesselGroupsAsync(DcdId, CreateCurrentCancelationToken());
			}
		}

		/// <summary>
		/// Confirmed maps to Orange, Cancelled to Red, and Completed to Green. Any other StatusId,
		/// including null, also maps to Green. Nothing here runs when StatusId is later set, so the
		/// colour reflects the status at the time this was called.
		/// </summary>
		private void UpdateStatusCode() {
			if (Object.Equals(StatusId, DrillCampaignStatus.Confirmed.GetKeyValue())) {
				StatusColorCode = KPI.Orange;
			}
			else if (Object.Equals(StatusId, DrillCampaignStatus.Cancelled.GetKeyValue())) {
				StatusColorCode = KPI.Red;
			}
			else if (Object.Equals(StatusId, DrillCampaignStatus.Completed.GetKeyValue())) {
				StatusColorCode = KPI.Green;
			}
			else {
				StatusColorCode = KPI.Green;
			}
		}

		/// <summary>
		/// The command and the menu are released before base.Cleanup runs.
		/// </summary>
		public override void Cleanup() {
			_loadCurrentFilterCommand = null;

			if (VesselGroups != null) {
				// Clearing empties the list instance itself, which matters to any other holder of
				// the same list. Setting it to null then raises a change notice.
				VesselGroups.Clear();
				VesselGroups = null;
			}

			base.Cleanup();
		}
		#endregion

		#region [PUBLIC PROPERTIES]
		/// <summary>
		/// Every entity-backed property from here follows this shape. Setting DcdId does not
		/// discard an already loaded VesselGroups, so the menu can still belong to the previous id.
		/// </summary>
		public string DcdId {
			get { return Entity != null ? Entity.DcdId : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.DcdId, value) == false) {
						Entity.DcdId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DcdId);
				}
			}
		}

		public DrillCampaignCategory? Category {
			// Returns null when there is no entity, which also makes IsCampaign's comparison false
			// if Category is unset.
			get { return Entity != null ? Entity.Category : default(DrillCampaignCategory?); }
			set {
				if (Entity != null) {
					if (Equals(Entity.Category, value) == false) {
						Entity.Category = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Category);
				}
			}
		}

		public string GroupName {
			get { return Entity != null ? Entity.GroupName : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.GroupName, value) == false) {
						Entity.GroupName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GroupName);
				}
			}
		}

		public bool IsGroupDeleted {
			get { return Entity != null ? Entity.IsGroupDeleted : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsGroupDeleted, value) == false) {
						Entity.IsGroupDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsGroupDeleted);
				}
			}
		}

		public string Title {
			get { return Entity != null ? Entity.Title : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.Title, value) == false) {
						Entity.Title = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Title);
				}
			}
		}

		public string RecommendedInterval {
			get { return Entity != null ? Entity.RecommendedInterval : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.RecommendedInterval, value) == false) {
						Entity.RecommendedInterval = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecommendedInterval);
				}
			}
		}

		public string Description {
			get { return Entity != null ? Entity.Description : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.Description, value) == false) {
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}

		/// <summary>
		/// Also feeds IntervalToolTip.
		/// </summary>
		public int? IntervalValue {
			get { return Entity != null ? Entity.IntervalValue : default(int?); }
			set {
				if (Entity != null) {
					if (Equals(Entity.IntervalValue, value) == false) {
						Entity.IntervalValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalValue);
				}
			}
		}

		public string IntervalType {
			get { return Entity != null ? Entity.IntervalType : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IntervalType, value) == false) {
						Entity.IntervalType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalType);
				}
			}
		}

		/// <summary>
		/// Used as the singular unit in IntervalToolTip; the plural just adds "s".
		/// </summary>
		public string IntervalDescription {
			get { return Entity != null ? Entity.IntervalDescription : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IntervalDescription, value) == false) {
						Entity.IntervalDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalDescription);
				}
			}
		}

		public string RefNo {
			get { return Entity != null ? Entity.RefNo : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.RefNo, value) == false) {
						Entity.RefNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RefNo);
				}
			}
		}

		/// <summary>
		/// Gives default(DateTime) when there is no entity.
		/// </summary>
		public DateTime UpdatedOn {
			get { return Entity != null ? Entity.UpdatedOn : default(DateTime); }
			set {
				if (Entity != null) {
					if (Equals(Entity.UpdatedOn, value) == false) {
						Entity.UpdatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedOn);
				}
			}
		}

		public string UpdatedBy {
			get { return Entity != null ? Entity.UpdatedBy : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.UpdatedBy, value) == false) {
						Entity.UpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}

		public bool IsCritical {
			get { return Entity != null ? Entity.IsCritical : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsCritical, value) == false) {
						Entity.IsCritical = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCritical);
				}
			}
		}

		public bool? IsStanding {
			get { return Entity != null ? Entity.IsStanding : default(bool?); }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsStanding, value) == false) {
						Entity.IsStanding = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsStanding);
				}
			}
		}

		public DateTime? DueDate {
			get { return Entity != null ? Entity.DueDate : default(DateTime?); }
			set {
				if (Entity != null) {
					if (Equals(Entity.DueDate, value) == false) {
						Entity.DueDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DueDate);
				}
			}
		}

		public bool IsMappedVesselType {
			get { return Entity != null ? Entity.IsMappedVesselType : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsMappedVesselType, value) == false) {
						Entity.IsMappedVesselType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsMappedVesselType);
				}
			}
		}

		public bool IsMappedVessel {
			get { return Entity != null ? Entity.IsMappedVessel : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsMappedVessel, value) == false) {
						Entity.IsMappedVessel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsMappedVessel);
				}
			}
		}

		public bool? IsActive {
			get { return Entity != null ? Entity.IsActive : default(bool?); }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsActive, value) == false) {
						Entity.IsActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		/// <summary>
		/// UpdateStatusCode compares this against the status key values; changing it here does not
		/// update StatusColorCode.
		/// </summary>
		public string StatusId {
			get { return Entity != null ? Entity.StatusId : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.StatusId, value) == false) {
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string StatusName {
			get { return Entity != null ? Entity.StatusName : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.StatusName, value) == false) {
						Entity.StatusName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusName);
				}
			}
		}

		public string StatusCode {
			get { return Entity != null ? Entity.StatusCode : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.StatusCode, value) == false) {
						Entity.StatusCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusCode);
				}
			}
		}

		public string TypeId {
			get { return Entity != null ? Entity.TypeId : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.TypeId, value) == false) {
						Entity.TypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TypeId);
				}
			}
		}

		public string TypeName {
			get { return Entity != null ? Entity.TypeName : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.TypeName, value) == false) {
						Entity.TypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TypeName);
				}
			}
		}

		public bool IsTypeDeleted {
			get { return Entity != null ? Entity.IsTypeDeleted : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsTypeDeleted, value) == false) {
						Entity.IsTypeDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsTypeDeleted);
				}
			}
		}

		public string CategoryName {
			get { return Entity != null ? Entity.CategoryName : null; }
			set {
				if (Entity != null) {
					if (Equals(Entity.CategoryName, value) == false) {
						Entity.CategoryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CategoryName);
				}
			}
		}

		public bool IsCategoryDeleted {
			get { return Entity != null ? Entity.IsCategoryDeleted : false; }
			set {
				if (Entity != null) {
					if (Equals(Entity.IsCategoryDeleted, value) == false) {
						Entity.IsCategoryDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCategoryDeleted);
				}
			}
		}

		/// <summary>
		/// Denominator of VesselTrackerCount, read only in OnInitialised.
		/// </summary>
		public int TotalVesselCount {
			get { return Entity != null ? Entity.TotalVesselCount : 0; }
			set {
				if (Entity != null) {
					if (Equals(Entity.TotalVesselCount, value) == false) {
						Entity.TotalVesselCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalVesselCount);
				}
			}
		}

		/// <summary>
		/// Numerator of VesselTrackerCount, read only in OnInitialised.
		/// </summary>
		public int TotalReportedVesselCount {
			get { return Entity != null ? Entity.TotalReportedVesselCount : 0; }
			set {
				if (Entity != null) {
					if (Equals(Entity.TotalReportedVesselCount, value) == false) {
						Entity.TotalReportedVesselCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalReportedVesselCount);
				}
			}
		}

        public string ResponsibleRankId
        {
            get { return Entity != null ? Entity.ResponsibleRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ResponsibleRankId, value) == false)
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        public string Responsibility
        {
            get { return Entity != null ? Entity.Responsibility : null; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.Responsibility, value) == false)
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        public string ResponsibilityShortCode
        {
            get { return Entity != null ? Entity.ResponsibilityShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ResponsibilityShortCode, value) == false)
                    {
                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityShortCode);
                }
            }
        }
        #endregion

        #region [EVENTS]

        /// <summary>
        /// Sets the colour from StatusId, then builds the tracker text. For example, 3 reported of
        /// 10 gives "3/10". With no entity both counts read 0, giving "0/0".
        /// </summary>
        private void OnInitialised() {
			UpdateStatusCode();
			VesselTrackerCount = TotalReportedVesselCount.ToString() + "/" + TotalVesselCount.ToString();
		}
		#endregion

        /// <summary>
        /// The setter raises a change notice even when the same list is assigned again.
        /// </summary>
        public List<UserMenuItem> VesselGroups
        {
            get { return _vesselGroups; }
            set
            {
                _vesselGroups = value;
                RaisePropertyChanged(() => VesselGroups);
            }
        }

        /// <summary>
        /// The setter raises a change notice on every assignment, including UpdateStatusCode's
        /// repeats of the same value.
        /// </summary>
        public KPI StatusColorCode
        {
            get { return _statusColorCode; }
            set
            {
                _statusColorCode = value;
                RaisePropertyChanged(() => StatusColorCode);
            }
        }

        public string VesselTrackerCount
        {
            get { return _vesselTrackerCount; }
            set
            {
                _vesselTrackerCount = value;
                RaisePropertyChanged(() => VesselTrackerCount);
            }
        }
	}
}
