/*
 * Wraps a LinkedHazoccDetail entity as one linked row, exposing its fields as change-notifying
 * properties that call AddConditionalIsDirty when a value actually changes. Two derived values, a
 * combined description and a status KPI with a short code, are computed after construction and
 * again whenever the reference number, type or status is set. The view command navigates with a
 * filter built from this row's vessel, incident, date and reference number. The unlink command
 * asks for confirmation and then either marks the row deleted and notifies the owner, or deletes a
 * saved link on the server, notifies the owner and broadcasts a refresh message.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    public partial class LinkedHazoccDetailViewModel
        : BaseEntityWrapper<LinkedHazoccDetail>
    {
        /// <summary>
        /// Display flags and texts for the row; their setters use Set and never call
        /// AddConditionalIsDirty, so changing them does not touch the entity's dirty tracking.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;
        /// <summary>
        /// Read by UnmapHazocc to choose between the server delete and the local soft delete.
        /// </summary>
        private bool _isFinalDelete;

        #region Field Members
        /// <summary>
        /// Cached derived values, written only by OnInitialised and GetReportStatus and exposed
        /// through getter-only properties.
        /// </summary>
        private string _fullDescription;
        private KPI _reportStatusKPI;
        private string _reportStatusShortCode;
        /// <summary>
        /// Created on first read of their command properties and cleared in Cleanup.
        /// </summary>
        private RelayCommand _viewHazoccCommand;
        private RelayCommand _unmapCommand;
        #endregion

        #region Action Members
        /// <summary>
        /// Callbacks for the row's owner, invoked with the null-conditional operator so they may
        /// stay unassigned; OnDeletedChanged follows a local soft delete, and
        /// OnHazoccUnmapped(true) follows a successful server delete.
        /// </summary>
        public Action OnDeletedChanged;
        public Action<bool> OnHazoccUnmapped; 
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a newly created entity instead of a supplied one, and passes true as the third
        /// base argument where the entity constructors pass false.
        /// </summary>
        public LinkedHazoccDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedHazoccDetail(), context, true, isStartMarkingDirty, true)
        {
            // Must run after the base constructor has attached the entity, because OnInitialised
            // reads every value through the Entity-backed properties.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and delegates to the three-argument constructor,
        /// which runs OnInitialised.
        /// </summary>
        public LinkedHazoccDetailViewModel(LinkedHazoccDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public LinkedHazoccDetailViewModel(LinkedHazoccDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// FullDescription and the status KPI are computed from the entity values present at
        /// this point. The ShipReferenceNumber, Type and StatusId setters run this again, so
        /// both values follow later assignments.
        /// </summary>
        private void OnInitialised()
        {
            // Status is resolved first and does not depend on the description built below.
            GetReportStatus();
            // The separator is added only when the reference number and Type are both non-blank:
            // "SR1" and "Fire" give "SR1 - Fire", a blank Type gives "SR1", and a null reference
            // with "Fire" gives "Fire". Appending "" to null yields "" in C#, so two null parts
            // give an empty string, not null.
            _fullDescription = ShipReferenceNumber;
            // FullDescription reads back _fullDescription, which at this point holds only the
            // reference number.
            _fullDescription += !string.IsNullOrWhiteSpace(FullDescription) && !string.IsNullOrWhiteSpace(Type) ? " - " : "";
            _fullDescription += !string.IsNullOrWhiteSpace(Type) ? Type : "";
            // Raised here because FullDescription has no setter; the KPI and short-code
            // notifications are raised inside GetReportStatus.
            RaisePropertyChanged(() => FullDescription);
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern: the getter returns null, or the
        /// type's default, without an entity; the setter does nothing at all without an entity,
        /// writes and calls AddConditionalIsDirty only when object.Equals reports a difference, and
        /// raises PropertyChanged even for an unchanged value. A non-blank VmaId is what lets a
        /// final delete go to the server.
        /// </summary>
        public string VmaId
        {
            get
            {
                return Entity != null
                    ? Entity.VmaId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VmaId, value))
                {
                    Entity.VmaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VmaId);
            }
        }

        public string Description
        {
            get
            {
                return Entity != null
                    ? Entity.Description
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Sent as VlkId in the server delete request.
        /// </summary>
        public string AssociationTypeId
        {
            get
            {
                return Entity != null
                    ? Entity.AssociationTypeId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AssociationTypeId, value))
                {
                    Entity.AssociationTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AssociationTypeId);
            }
        }

        /// <summary>
        /// Used as the vessel filter and the menu item identifier when navigating, and as VesId in
        /// the server delete request.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null
                    ? Entity.VesselId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null
                    ? Entity.VesselName
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Becomes the only incident id in the navigation filter.
        /// </summary>
        public string Identifier
        {
            get
            {
                return Entity != null
                    ? Entity.Identifier
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Identifier, value))
                {
                    Entity.Identifier = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Identifier);
            }
        }

        /// <summary>
        /// Also the search text when navigating, and the first part of FullDescription.
        /// </summary>
        public string ShipReferenceNumber
        {
            get
            {
                return Entity != null
                    ? Entity.ShipReferenceNumber
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ShipReferenceNumber, value))
                {
                    Entity.ShipReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ShipReferenceNumber);
                // Runs on every set, including when the value was unchanged, because the setter
                // has no early return for that case.
                OnInitialised();
            }
        }

        public string TypeId
        {
            get
            {
                return Entity != null
                    ? Entity.TypeId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TypeId, value))
                {
                    Entity.TypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TypeId);
            }
        }

        public string Type
        {
            get
            {
                return Entity != null
                    ? Entity.Type
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Type, value))
                {
                    Entity.Type = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Type);
                // Type is the second part of FullDescription, so the description is rebuilt here.
                OnInitialised();
            }
        }

        public string CategoryId
        {
            get
            {
                return Entity != null
                    ? Entity.CategoryId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CategoryId, value))
                {
                    Entity.CategoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CategoryId);
            }
        }

        public string Category
        {
            get
            {
                return Entity != null
                    ? Entity.Category
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Category, value))
                {
                    Entity.Category = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Category);
            }
        }

        public string ClassId
        {
            get
            {
                return Entity != null
                    ? Entity.ClassId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ClassId, value))
                {
                    Entity.ClassId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClassId);
            }
        }

        public string Class
        {
            get
            {
                return Entity != null
                    ? Entity.Class
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Class, value))
                {
                    Entity.Class = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Class);
            }
        }

        /// <summary>
        /// Compared with the HazOccReportStatus key values in GetReportStatus; the Status text
        /// plays no part in the KPI.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity != null
                    ? Entity.StatusId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StatusId);
                // The KPI and short code follow the new status; the description is rebuilt as
                // well, since OnInitialised always does both.
                OnInitialised();
            }
        }

        public string Status
        {
            get
            {
                return Entity != null
                    ? Entity.Status
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// Starts the navigation date window; null when there is no entity or no date.
        /// </summary>
        public DateTime? IncidentDate
        {
            get
            {
                return Entity != null
                    ? Entity.IncidentDate
                    : default(DateTime?);
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IncidentDate, value))
                {
                    Entity.IncidentDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IncidentDate);
            }
        }

        public string ActualSeverity
        {
            get
            {
                return Entity != null
                    ? Entity.ActualSeverity
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActualSeverity, value))
                {
                    Entity.ActualSeverity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActualSeverity);
            }
        }

        public string ActualSeverityId
        {
            get
            {
                return Entity != null
                    ? Entity.ActualSeverityId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActualSeverityId, value))
                {
                    Entity.ActualSeverityId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActualSeverityId);
            }
        }

        public string ParentReportId
        {
            get
            {
                return Entity != null
                    ? Entity.ParentReportId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ParentReportId, value))
                {
                    Entity.ParentReportId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ParentReportId);
            }
        }

        public string ParentShipReferenceNumber
        {
            get
            {
                return Entity != null
                    ? Entity.ParentShipReferenceNumber
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ParentShipReferenceNumber, value))
                {
                    Entity.ParentShipReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ParentShipReferenceNumber);
            }
        }

        public string ParentCategory
        {
            get
            {
                return Entity != null
                    ? Entity.ParentCategory
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ParentCategory, value))
                {
                    Entity.ParentCategory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ParentCategory);
            }
        }

        public string AssociationRelatedId
        {
            get
            {
                return Entity != null
                    ? Entity.AssociationRelatedId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AssociationRelatedId, value))
                {
                    Entity.AssociationRelatedId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AssociationRelatedId);
            }
        }

        /// <summary>
        /// Set to true only by a non-final unlink; the server delete path leaves it unchanged.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null
                    ? Entity.IsDeleted
                    : default(bool);
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        public string VmaSourcePkId
        {
            get
            {
                return Entity != null
                    ? Entity.VmaSourcePkId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VmaSourcePkId, value))
                {
                    Entity.VmaSourcePkId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VmaSourcePkId);
            }
        }

        public string VmaRelatedPkId
        {
            get
            {
                return Entity != null
                    ? Entity.VmaRelatedPkId
                    : null;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VmaRelatedPkId, value))
                {
                    Entity.VmaRelatedPkId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VmaRelatedPkId);
            }
        }

        /// <summary>
        /// Full description on the association/mapped haz occ, which includes Ship Reference Number and Type
        /// </summary>
        public string FullDescription
        {
            get { return _fullDescription; }
        }

        /// <summary>
        /// Report status KPI
        /// </summary>
        public KPI ReportStatusKPI
        {
            get { return _reportStatusKPI; }
        }

        /// <summary>
        /// Report status short code
        /// </summary>
        public string ReportStatusShortCode
        {
            get { return _reportStatusShortCode; }
        }
        /// <summary>
        /// Built with no can-execute predicate, so the command is always enabled.
        /// </summary>
        public RelayCommand ViewHazoccCommand
        {
            get { return _viewHazoccCommand ?? (_viewHazoccCommand = new RelayCommand(ViewHazocc)); }
        }
        public RelayCommand UnmapCommand
        {
            get { return _unmapCommand ?? (_unmapCommand = new RelayCommand(UnmapHazocc)); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Get report status refering to Hazocc relationship diagram
        /// </summary>
        private void GetReportStatus()
        {
            // Reset first so an unrecognised or null StatusId leaves the KPI at None. ReportClosed
            // gives Overdue and "RC", ReportReviewed gives Yellow and "RR", OpenReport gives Green
            // and "OR"; the short code is assigned only in those three branches.
            _reportStatusKPI = KPI.None;
            if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportClosed))
            {
                _reportStatusKPI = KPI.Overdue;
                _reportStatusShortCode = "RC";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportReviewed))
            {
                _reportStatusKPI = KPI.Yellow;
                _reportStatusShortCode = "RR";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.OpenReport))
            {
                _reportStatusKPI = KPI.Green;
                _reportStatusShortCode = "OR";
            }
            // Both notifications are raised on every call, whether or not the status changed.
            RaisePropertyChanged(() => ReportStatusKPI);
            RaisePropertyChanged(() => ReportStatusShortCode);
        }
        private void ViewHazocc()
        {
            // Navigation still runs when IncidentFilter is null, and the parameter then carries
            // none of this row's values.
            var param = new HazOcsParameter();
            if (param.IncidentFilter != null)
            {
                param.IncidentFilter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = VesselId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Ships
                };
                // Narrows the filter to this row's single vessel and single incident.
                param.IncidentFilter.VesselIds = new List<string>()
                {
                    VesselId
                };
                param.IncidentFilter.IncidentIds = new List<string>()
                {
                    Identifier
                };
                // The window runs from the incident date to one calendar month later via
                // AddMonths; with no incident date both ends are default(DateTime), which is
                // DateTime.MinValue.
                param.IncidentFilter.StartDateTime = IncidentDate.HasValue ? IncidentDate.Value : new DateTime();
                param.IncidentFilter.EndDateTime = IncidentDate.HasValue ? IncidentDate.Value.AddMonths(1) : new DateTime();
                param.HazOccSearchText = ShipReferenceNumber;
            }
            // Called whether or not the filter above was filled in.
            VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(param);
        }

        public override void Cleanup()
        {
            // Dropping the cached commands releases their delegates to this instance; reading a
            // command property afterwards would create a new one.
            _viewHazoccCommand = null;
            _unmapCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Asks before unlinking. A saved link is deleted on the server when this is a final
        /// delete; otherwise the row is marked deleted and the owner is told.
        /// </summary>
        private void UnmapHazocc()
        {
            // Confirm passes a nullable bool; null and false both leave the row untouched.
            VMService.DialogService.Confirm("Do you want to unlink selected link?", confirmed =>
            {
                if (confirmed != null && confirmed.Value)
                {
                    // A final delete also needs a non-blank VmaId, so an unsaved link falls
                    // through to the local soft delete even when IsFinalDelete is true.
                    if (IsFinalDelete && !string.IsNullOrWhiteSpace(VmaId))
                    {
                        // The task is not awaited, so the dialog callback returns at once; success
                        // and failure are reported inside the async method.
                        var task = DeleteHazoccModuleAssociationAsync();
                    }
                    else
                    {
                        // Goes through the IsDeleted setter, so AddConditionalIsDirty runs when
                        // the flag changes, and this happens before the owner is notified.
                        IsDeleted = true;
                        OnDeletedChanged?.Invoke();
                    }
                }
            });
        }

        private async System.Threading.Tasks.Task DeleteHazoccModuleAssociationAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            // The current cancellation token is released before a fresh one is taken for this
            // request.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // VesselId maps to VesId, VmaId to VmaId and AssociationTypeId to VlkId.
            var request = new EvraTo.Framework.Common.Model.VesselSharedService.DeleteVesModuleAssociationLinkRequest()
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId
            };
            // Paired with RemoveIsBusy in finally, so the busy state is cleared on success, on
            // cancellation and on any exception.
            AddIsBusy();
            try
            {
                // Only cancellation is caught; any other exception leaves the method after the
                // finally block and skips both alerts.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException)
            {
                //Indicates Cancelled request.
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves response null and so shows the failure alert, as does a
            // response whose Result is false.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Selected Hazocc unmapped successfully.");
                // The owner callback runs before the refresh message is sent.
                OnHazoccUnmapped?.Invoke(true);
                // Broadcast through the default Messenger with the token "RefreshLinkedListing";
                // only recipients registered for bool messages with that token receive it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshLinkedListing");
            }
            else
            {
                // On failure the row, its IsDeleted flag and both owner callbacks are left
                // untouched.
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Selected Hazocc could not be unmapped.");
            }
        }
        #endregion

        #region Link display

        /// <summary>
        /// When true, unlinking a saved link deletes it on the server at once; otherwise the row
        /// is only marked deleted and saved later with its parent.
        /// </summary>
        public bool IsFinalDelete
        {
            get { return _isFinalDelete; }
            set { Set(() => IsFinalDelete, ref _isFinalDelete, value); }
        }

        /// <summary>
        /// Nothing in this class reads these display properties; they are only stored and notified.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }

        #endregion
    }
}
