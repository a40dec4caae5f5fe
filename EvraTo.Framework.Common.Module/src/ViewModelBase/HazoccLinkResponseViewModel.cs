/*
 * Wraps a HazoccLinkResponse entity so that one linked hazardous occurrence report can be shown
 * and acted on as a list item. The entity-backed properties write through to Entity, mark the item
 * dirty only on a real change, and raise change notification whenever Entity exists. The
 * constructors that take an entity or a context run OnInitialised after the base constructor; it
 * reads the entity once to derive the status colour, the short code, the combined description and
 * the parent label, and those values are not recomputed later. Three commands act on the item.
 * View opens the occurrence screen filtered to this report, Delete asks for confirmation and then
 * hands the item to the OnDeleted callback, and UnMap asks for confirmation, calls the data
 * service asynchronously, reports the outcome and broadcasts a refresh message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazoccLinkResponseViewModel : BaseEntityWrapper<HazoccLinkResponse>
    {
        public bool IsAddButton
        {
            get { return _isAddButton; }
            // Unlike the entity-backed properties, this one goes through the base Set helper and
            // touches only the local field, never the entity.
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        /// <summary>
        /// Builds an empty item, which stands in where there is no report to show.
        /// </summary>
        public HazoccLinkResponseViewModel()
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public HazoccLinkResponseViewModel(HazoccLinkResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, whereas the
        /// constructor that builds a new HazoccLinkResponse passes true.
        /// </summary>
        public HazoccLinkResponseViewModel(HazoccLinkResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the derived display values
            // are computed from the entity's current field values.
            this.OnInitialised();
        }

        #region Members

        public Action OnIsSelected;

        /// <summary>
        /// Receives this instance once the user confirms a delete. Nothing is removed here; without
        /// a subscriber, a confirmed delete has no effect.
        /// </summary>
        public Action<HazoccLinkResponseViewModel> OnDeleted;

        /// <summary>
        /// _Start Date
        /// </summary>
        private DateTime _startDate;

        /// <summary>
        /// _End Date
        /// </summary>
        private DateTime _endDate;

        /// <summary>
        /// _Is Add Button
        /// </summary>
        private bool _isAddButton;
        /// <summary>
        /// _Is Selected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// _Full Description
        /// </summary>
        private string _fullDescription;

        private bool _isHazoccSelectionEnable;

        /// <summary>
        /// Filled by GetReportStatus; stays KPI.None unless the status matches Closed, Reopened or
        /// Open.
        /// </summary>
        private KPI _reportStatusKPI;

        private string _reportStatusShortCode;

        /// <summary>
        /// Written directly by GetReportStatus, which bypasses the property setter and then raises
        /// one notification for ReportStatus.
        /// </summary>
        private string _reportStatus;

        /// <summary>
        /// Stays null unless both the parent reference number and the parent category are non-blank
        /// when OnInitialised runs.
        /// </summary>
        private string _parentReport;

        private CopyChildReportDetailViewModel childCopyObj;

        private bool _isDeleted;

        private bool _isOffhireIncident;
        #endregion
        #region Entity Field Wrappers

        /// <summary>
        /// Every entity-backed property below follows the same pattern. When Entity is null, the
        /// setter does nothing and raises no notification; when the value is unchanged, nothing is
        /// marked dirty but the notification is still raised.
        /// </summary>
        public string VmaId
        {
            get { return (Entity != null ? Entity.VmaId : null); }
            set
            {
                if (Entity != null)
                {
                    // The static Equals tolerates null on either side, so moving between null and
                    // a value counts as a change and calls AddConditionalIsDirty.
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment.
                    RaisePropertyChanged(() => VmaId);

                }
            }
        }                                                          
                                                                   
        public string Description                                  
        {                                                          
            get { return (Entity != null ? Entity.Description : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }                                                          
                                                                   
        public string VlkId                                        
        {                                                          
            get { return (Entity != null ? Entity.VlkId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkId);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Supplies both the vessel menu item and the single vessel id in the filter that View
        /// builds.
        /// </summary>
        public string VesselId                                     
        {                                                          
            get { return (Entity != null ? Entity.VesselId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }                                                          
                                                                   
        public string VesselName                                   
        {                                                          
            get { return (Entity != null ? Entity.VesselName : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Serves as the incident id in View's filter and as the id passed to the unmap service
        /// call. CanUnMap disables UnMap while this is blank or whitespace.
        /// </summary>
        public string Identifier                                   
        {                                                          
            get { return (Entity != null ? Entity.Identifier : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Forms the first part of FullDescription and becomes the search text in View. Changing it
        /// after construction does not rebuild FullDescription.
        /// </summary>
        public string ShipReferenceNumber                          
        {                                                          
            get { return (Entity != null ? Entity.ShipReferenceNumber : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipReferenceNumber, value))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }                                                          
                                                                   
        public string TypeId                                       
        {                                                          
            get { return (Entity != null ? Entity.TypeId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Appended to FullDescription during initialisation; a later change leaves FullDescription
        /// as it was.
        /// </summary>
        public string Type                                         
        {                                                          
            get { return (Entity != null ? Entity.Type : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }                                                          
                                                                   
        public string CategoryId                                   
        {                                                          
            get { return (Entity != null ? Entity.CategoryId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }                                                          
                                                                   
        public string Category                                     
        {                                                          
            get { return (Entity != null ? Entity.Category : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }                                                          
                                                                   
        public string ClassId                                      
        {                                                          
            get { return (Entity != null ? Entity.ClassId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassId, value))
                    {
                        Entity.ClassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassId);
                }
            }
        }                                                          
                                                                   
        public string Class                                        
        {                                                          
            get { return (Entity != null ? Entity.Class : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Class, value))
                    {
                        Entity.Class = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Class);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Compared once, in GetReportStatus, to choose the KPI colour and short code. A later
        /// change does not recolour the item.
        /// </summary>
        public string StatusId                                     
        {                                                          
            get { return (Entity != null ? Entity.StatusId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Copied into ReportStatus only during initialisation; a later change here is not
        /// reflected there.
        /// </summary>
        public string Status                                       
        {                                                          
            get { return (Entity != null ? Entity.Status : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// When set, View uses it as the start of the search window and this date plus one month as
        /// the end, in place of StartDate and EndDate.
        /// </summary>
        public DateTime? IncidentDate                              
        {                                                          
            get { return (Entity != null ? Entity.IncidentDate : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }                                                          
                                                                   
        public string ActualSeverity                               
        {                                                          
            get { return (Entity != null ? Entity.ActualSeverity : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverity, value))
                    {
                        Entity.ActualSeverity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverity);
                }
            }
        }                                                          
                                                                   
        public string ActualSeverityId                             
        {                                                          
            get { return (Entity != null ? Entity.ActualSeverityId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }                                                          
                                                                   
        public string ParentReportId                               
        {                                                          
            get { return (Entity != null ? Entity.ParentReportId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }                                                          
                                                                   
        /// <summary>
        /// Combined with ParentCategory into ParentReport only during OnInitialised.
        /// </summary>
        public string ParentShipReferenceNumber                    
        {                                                          
            get { return (Entity != null ? Entity.ParentShipReferenceNumber : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentShipReferenceNumber, value))
                    {
                        Entity.ParentShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentShipReferenceNumber);
                }
            }
        }                                                          
                                                                   
        public string ParentCategory                               
        {                                                          
            get { return (Entity != null ? Entity.ParentCategory : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentCategory, value))
                    {
                        Entity.ParentCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentCategory);
                }
            }
        }

        public string AssociationRelatedId
        {
            get { return (Entity != null ? Entity.AssociationRelatedId : null); }
            set
            {
                if (Entity != null)
                {
                    // The partial hook receives the value by ref and may replace it before the
                    // comparison. If no part of the class implements the hook, the call does
                    // nothing and the value passes through unchanged.
                    OnAssociationRelatedIdChanging(ref value);
                    if (!Equals(Entity.AssociationRelatedId, value))
                    {
                        Entity.AssociationRelatedId = value;
                        AddConditionalIsDirty();
                        // Called only when the value really changed, after the entity has been
                        // updated and marked dirty, and before the notification is raised.
                        OnAssociationRelatedIdChanged();
                    }
                    RaisePropertyChanged(() => AssociationRelatedId);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Hazocc Link Response View Model
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public HazoccLinkResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HazoccLinkResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs on the newly created entity, so the derived values reflect whatever that entity
            // starts with.
            this.OnInitialised();
        }

        /// <summary>
        /// On Initialised
        /// </summary>
        private void OnInitialised()
        {
            // Sets ReportStatusKPI, ReportStatusShortCode and ReportStatus from the entity's
            // status fields.
            this.GetReportStatus();
            this.FullDescription = this.ShipReferenceNumber;
            // Adds the " - " separator only when both the reference number and Type are non-blank.
            // A null FullDescription concatenates as an empty string.
            this.FullDescription = this.FullDescription + ((string.IsNullOrWhiteSpace(this.FullDescription) || string.IsNullOrWhiteSpace(this.Type) ? "" : " - "));
            // Worked example: reference "A-1" and Type "Near Miss" give "A-1 - Near Miss". A blank
            // reference with Type "X" gives "X", and a reference "A-1" with a blank Type gives
            // "A-1".
            this.FullDescription = this.FullDescription + ((!string.IsNullOrWhiteSpace(this.Type)) ? this.Type : "");
            if (!string.IsNullOrWhiteSpace(this.ParentShipReferenceNumber) && !string.IsNullOrWhiteSpace(this.ParentCategory))
            {
                // Example: "P-9" and "Cargo" give "P-9 [Cargo]". If either part is blank,
                // ParentReport keeps its earlier value, which is null on a new instance.
                this.ParentReport = this.ParentShipReferenceNumber + " [" + this.ParentCategory + "]";
            }
        }
        #endregion

        #region Commands


        private RelayCommand _viewCommand;

        /// <summary>
        /// View Command
        /// </summary>
        public RelayCommand ViewCommand
        {
            get
            {
                // The command is created lazily on first access and the same instance is reused
                // afterwards.
                return _viewCommand ?? (_viewCommand = new RelayCommand(View));
            }
        }

        private RelayCommand _deleteCommand;

        /// <summary>
        /// Delete Command
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete));
            }
        }

        private RelayCommand _unMapCommand;
        /// <summary>
        /// UnMap Command
        /// </summary>
        public RelayCommand UnMapCommand
        {
            get
            {
                // CanUnMap is supplied as the can-execute check, so the command is enabled only
                // while Identifier is non-blank.
                return _unMapCommand ?? (_unMapCommand = new RelayCommand(UnMap, CanUnMap));
            }
        }


        /// <summary>
        /// To View a HAzOcc
        /// </summary>
        private void View()
        {
            HazOcsParameter hazOcsParameter = new HazOcsParameter();
            // Scopes the target screen to the vessel of this report, both as the selected menu
            // item and as the only vessel in the filter.
            hazOcsParameter.IncidentFilter.UserMenuItem = new UserMenuItem() { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            hazOcsParameter.IncidentFilter.VesselIds = new List<string>() { VesselId };
            // Restricts the search to this single report's identifier.
            hazOcsParameter.IncidentFilter.IncidentIds = new List<string>() { Identifier };
            // Uses IncidentDate if present; otherwise StartDate, which is default(DateTime) when
            // never set. The inner conditional yields StartDate in both branches.
            hazOcsParameter.IncidentFilter.StartDateTime = this.IncidentDate ?? (StartDate == default(DateTime) ? default(DateTime) : StartDate);
            // The end is IncidentDate plus one month, and AddMonths clamps the day, so an incident
            // on the 31st ends on the last day of a shorter following month. Without an incident
            // date, EndDate is used, which is default(DateTime) if never set.
            hazOcsParameter.IncidentFilter.EndDateTime = this.IncidentDate != null ? this.IncidentDate.Value.AddMonths(1) : (EndDate == default(DateTime) ? default(DateTime) : EndDate);
            hazOcsParameter.HazOccSearchText = this.ShipReferenceNumber;
            // Hands the filled parameter to the module navigation service, which opens the
            // occurrence screen for an existing vessel.
            base.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOcsParameter);
        }

        /// <summary>
        /// Delete
        /// </summary>
        private void Delete()
        {
            // DeleteHazocc is passed as the callback and receives the user's answer.
            base.VMService.DialogService.Confirm(EvraTo.Framework.Common.Module.Messages.DeleteHazoccConfirmation, this.DeleteHazocc);

        }

        private void DeleteHazocc(bool? confirmed)
        {
            // A null answer, a false answer or a missing OnDeleted subscriber all leave the item
            // as it is. IsDeleted is not set here.
            if (confirmed != null && (bool)confirmed && this.OnDeleted != null)
                this.OnDeleted(this);
        }

        private void GetReportStatus()
        {
            // Resets to None first, so a status outside the three known ones ends up with no
            // colour. The short code keeps its previous value, which is null on a new instance.
            this.ReportStatusKPI = KPI.None;
            this._reportStatus = this.Status;
            // Compares the entity's status id string with the key value EnumsHelper returns for
            // each HazOccReportStatus member. Closed maps to Green with "RC", Reopened to Amber
            // with "RR", and Open to Red with "OR".
            if (this.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed))
            {
                this.ReportStatusKPI = KPI.Green;
                this.ReportStatusShortCode = "RC";
            }
            else if (this.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Reopened))
            {
                this.ReportStatusKPI = KPI.Amber;
                this.ReportStatusShortCode = "RR";
            }
            else if (this.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open))
            {
                this.ReportStatusKPI = KPI.Red;
                this.ReportStatusShortCode = "OR";
            }

            // Needed because ReportStatus was assigned through its field rather than its setter.
            RaisePropertyChanged(() => this.ReportStatus);
        }

        /// <summary>
        /// Only a saved report can be unmapped from its parent.
        /// </summary>
        private bool CanUnMap()
        {
            // Whitespace-only identifiers count as absent.
            return !string.IsNullOrWhiteSpace(this.Identifier);
        }

        private void UnMap()
        {
            // UnMapChild is passed as the callback and receives the user's answer.
            this.VMService.DialogService.Confirm("Are you sure you want to unmap the Child Hazocc?", UnMapChild);
        }

        private void UnMapChild(bool? confirmed)
        {
            // A null or false answer cancels the unmap without calling the service.
            if (confirmed != null && (bool)confirmed == true)
            {
                // The task is started without being awaited, so the dialog callback returns at
                // once. UnMapChildAsync shows its own success or failure message.
                var unmaptask = UnMapChildAsync();
            }
        }

        private async Task UnMapChildAsync()
        {
            // Stays null if the call is cancelled, which routes the flow to the failure message
            // below.
            UpdateResponse<bool> response = null;

            // Releases the base class's current cancellation token, then obtains the one this
            // request passes to the service.
            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();

            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared whether
            // the call returns, is cancelled or throws.
            base.AddIsBusy();
            try
            {
                // Passes only this report's Identifier; the parent is not sent.
                response = await base.VMService.DataService.VesselHazoccService.UnMapParentHazOccReport(this.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
            // Success is judged only by receiving a response object; its content is not inspected.
            if (response != null)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Hazocc Unmapped sucessfully");
                // Sends the value true through the default Messenger with the token
                // "RefreshChildRecords", reaching recipients registered for bool messages with
                // that token.
                Messenger.Default.Send(true, "RefreshChildRecords");
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "Hazocc unmapping failed");
            }
        }
        #endregion
        /// <summary>
        /// Optional hook that can rewrite a new AssociationRelatedId before it is compared and
        /// stored.
        /// </summary>
        partial void OnAssociationRelatedIdChanging(ref string value);
        /// <summary>
        /// Optional hook that runs after AssociationRelatedId has really changed.
        /// </summary>
        partial void OnAssociationRelatedIdChanged();

        /// <summary>
        /// A local value, not part of the entity. View uses it only when IncidentDate is null.
        /// Setting it marks nothing dirty and always raises a notification.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        /// <summary>
        /// Used by View as the end of the search window only when IncidentDate is null.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged(() => EndDate);
            }
        }

        /// <summary>
        /// OnInitialised assigns this three times in a row, raising a notification each time.
        /// </summary>
        public string FullDescription
        {
            get { return _fullDescription; }
            set
            {
                _fullDescription = value;
                RaisePropertyChanged(() => FullDescription);
            }
        }

        public KPI ReportStatusKPI
        {
            get { return _reportStatusKPI; }
            set
            {
                _reportStatusKPI = value;
                RaisePropertyChanged(() => ReportStatusKPI);
            }
        }

        public string ReportStatusShortCode
        {
            get { return _reportStatusShortCode; }
            set
            {
                _reportStatusShortCode = value;
                RaisePropertyChanged(() => ReportStatusShortCode);
            }
        }

        /// <summary>
        /// A copy of the entity status for display; setting it does not change Entity.Status.
        /// </summary>
        public string ReportStatus
        {
            get { return _reportStatus; }
            set
            {
                _reportStatus = value;
                RaisePropertyChanged(() => ReportStatus);
            }
        }

        /// <summary>
        /// Holds the "reference [category]" label built during initialisation.
        /// </summary>
        public string ParentReport
        {
            get { return _parentReport; }
            set
            {
                _parentReport = value;
                RaisePropertyChanged(() => ParentReport);
            }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        public bool IsHazoccSelectionEnable
        {
            get { return _isHazoccSelectionEnable; }
            set
            {
                _isHazoccSelectionEnable = value;
                RaisePropertyChanged(() => IsHazoccSelectionEnable);
            }
        }

        public bool IsOffhireIncident
        {
            get { return _isOffhireIncident; }
            set
            {
                _isOffhireIncident = value;
                RaisePropertyChanged(() => IsOffhireIncident);
            }
        }

        /// <summary>
        /// Chains to the constructor that wraps a new HazoccLinkResponse, with isStartMarkingDirty
        /// set to true.
        /// </summary>
        public HazoccLinkResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        private CopyChildReportDetailViewModel _childCopyObj;

        /// <summary>
        /// The copy-to-child choices made for this linked report.
        /// </summary>
        public CopyChildReportDetailViewModel ChildCopyObj
        {
            get { return _childCopyObj; }
            // Goes through the base Set helper, like IsAddButton, and is not stored on the entity.
            set { Set(() => ChildCopyObj, ref _childCopyObj, value); }
        }
    }
}
