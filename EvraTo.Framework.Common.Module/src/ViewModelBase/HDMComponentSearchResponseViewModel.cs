/*
 * Wraps one component search result record for binding, with each record field exposed as a
 * change-notifying property that writes through to the wrapped entity and marks it dirty only when
 * the value really changes. VesselId and IsComponentSelectable are held on the wrapper rather than
 * the record. The view command runs ViewPMSComponentDetails, then GetLinkedComponentDetails, then
 * GetPMSComponentDetailsAsync, which fills PmsComponentDetails before the navigation service is
 * asked to open the linked-component details view with that list. VesselId must be set before the
 * command runs, otherwise no request is sent and an empty list is shown. Cleanup drops the
 * handler, the fetched list and the cached command before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HDMComponentSearchResponseViewModel : BaseEntityWrapper<HDMComponentSearchResponse>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMComponentSearchResponseViewModel(HDMComponentSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }


        #region raise properties

        /// <summary>
        /// A plain delegate field, not an event, so assigning it with = replaces any handler stored
        /// earlier; Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;

        /// <summary>
        /// Raise Selection Changed
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // Without this check, invoking the delegate with no handler assigned would throw
            // NullReferenceException.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private bool _isSelected;

        /// <summary>
        /// Backing list for PmsComponentDetails; null until the first fetch and again after
        /// Cleanup.
        /// </summary>
        private List<HierarchyExplorerMappingDetail> _pmsComponentDetails;

        #endregion

        #region private Components

        /// <summary>
        /// Created on first read of ViewPMSComponentDetailsCommand and reused until Cleanup clears
        /// it.
        /// </summary>
        private RelayCommand _viewPMSComponentDetailsCommand;
        /// <summary>
        /// Lives on the wrapper, not on the record, so setting it never marks the entity dirty.
        /// </summary>
        private string _vesselId;

        #endregion

        #region public Components

        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter yields null (or
        /// false) without an entity, and the setter does nothing, not even a notification, when
        /// Entity is null. This value is also sent as SourceId when linked components are fetched.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals compares by value, so assigning the same text again leaves
                    // the dirty state alone but still raises PropertyChanged below.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ComponentCode
        {
            get { return Entity?.ComponentCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        public string Position
        {
            get { return Entity?.Position; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string Model
        {
            get { return Entity?.Model; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public string Maker
        {
            get { return Entity?.Maker; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public bool IsCritical
        {
            // The && short-circuits, so the cast runs only when Entity exists; with no entity the
            // property reads false instead of throwing.
            get { return Entity != null && (bool)Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed and compared as bool values, so writing true over true
                    // does not mark the entity dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity?.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Kept nullable, so a missing entity and an unset flag both read as null and cannot be
        /// told apart here.
        /// </summary>
        public bool? IsActive
        {
            get { return Entity?.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string ParentComponentId
        {
            get { return Entity?.ParentComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        public string AlternativeNumber
        {
            get { return Entity?.AlternativeNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string AlternateName
        {
            get { return Entity?.AlternateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            get { return Entity?.WarrantyDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so replacing a date with one of the
                    // same ticks but a different Kind counts as no change and the entity is not
                    // marked dirty.
                    if (!Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        public bool IsRunningHoursCounter
        {
            // Same short-circuit as IsCritical: reads false when there is no entity.
            get { return Entity != null && (bool)Entity?.IsRunningHoursCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRunningHoursCounter, value))
                    {
                        Entity.IsRunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRunningHoursCounter);
                }
            }
        }

        public bool IsEventsCounter
        {
            get { return Entity != null && (bool)Entity?.IsEventsCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEventsCounter, value))
                    {
                        Entity.IsEventsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEventsCounter);
                }
            }
        }

        public bool IsRevolutionsCounter
        {
            get { return Entity != null && (bool)Entity?.IsRevolutionsCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRevolutionsCounter, value))
                    {
                        Entity.IsRevolutionsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRevolutionsCounter);
                }
            }
        }

        public string MakerId
        {
            get { return Entity?.MakerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public bool IsPMSComponentLinked
        {
            // Same short-circuit as the other flags, so a wrapper without an entity reports that
            // no component is linked.
            get { return Entity != null && (bool)Entity?.IsPMSComponentLinked; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPMSComponentLinked, value))
                    {
                        Entity.IsPMSComponentLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPMSComponentLinked);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the vessel of the component; the rows are given it by their list.
        /// </summary>
        public string VesselId
        {
            // Unlike the entity-backed properties, the setter raises PropertyChanged on every
            // assignment, even when the value is unchanged.
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        #region UI Commands

        public RelayCommand ViewPMSComponentDetailsCommand
        {
            get
            {
                // The ?? keeps one instance per wrapper; after Cleanup nulls the field, the next
                // read builds a new command. No can-execute predicate is given, so the command is
                // always enabled.
                return _viewPMSComponentDetailsCommand = _viewPMSComponentDetailsCommand ?? new RelayCommand(ViewPMSComponentDetails);
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Shows the planned maintenance components linked to this component.
        /// </summary>
        private void ViewPMSComponentDetails()
        {
            // The returned task is discarded, so the command returns at once while the fetch and
            // navigation continue asynchronously; nothing here awaits or inspects the task's
            // outcome.
            _ = GetLinkedComponentDetails();
        }

        private async Task GetLinkedComponentDetails()
        {
            // Navigation waits for the fetch so the view receives the filled list; after this
            // await PmsComponentDetails holds either the results or an empty list. An exception
            // other than cancellation escapes the await and the view is not opened.
            await GetPMSComponentDetailsAsync();
            VMService.ModuleNavigationService.Common.NavigateLinkedComponentDetailsDialogView(NavigationContext, PmsComponentDetails);
        }

        private async Task GetPMSComponentDetailsAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();

            // The previous token is released before a new one is created, so each fetch works with
            // its own token, which is handed to the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<HierarchyExplorerMappingDetail> details = null;
            // The mapping source is fixed to HoD; only the vessel and this component's id vary
            // between calls.
            HierarchyExplorerSearchRequest request = new HierarchyExplorerSearchRequest()
            {
                VesselId = VesselId,
                SourceId = ComponentId,
                MappingSource = HierarchyExplorerMappingSource.HoD
            };

            try
            {
                // Both ids must be non-blank before the service is called. For example, with
                // VesselId still null, details stays null and the code below stores an empty list,
                // so the view opens showing no rows.
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    // A cancelled call lands in the empty catch, leaving details null, which is
                    // also turned into an empty list below.
                    details = await VMService.DataService.VesselHDMService.GetLinkedPMSComponentDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs before the result is examined, so the busy state is already cleared when
                // PmsComponentDetails changes.
                RemoveIsBusy();
            }

            // Null and empty results both become a fresh empty list, so bindings never see null
            // after a fetch; a non-empty result is stored as the same list instance the service
            // returned.
            if (details != null && details.Any())
            {
                PmsComponentDetails = details;
            }
            else
            {
                PmsComponentDetails = new List<HierarchyExplorerMappingDetail>();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// cleanup any resources being used.
        /// </summary>
        public override void Cleanup()
        {
            // After this the wrapper no longer calls whatever handler was assigned.
            SelectionChanged = null;

            if (PmsComponentDetails != null)
            {
                // Clear empties the list object itself, so any other code still holding this
                // instance, such as the details view it was passed to, sees it emptied.
                PmsComponentDetails.Clear();
                PmsComponentDetails = null;
            }

            // Dropping the cached command means a later read of ViewPMSComponentDetailsCommand
            // builds a new one.
            _viewPMSComponentDetailsCommand = null;
            // The base cleanup runs last, after this wrapper's own references are released.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter has no equality check, so each fetch raises PropertyChanged even when an
        /// equal list is stored; the list is not part of the record and never marks it dirty.
        /// </summary>
        public List<HierarchyExplorerMappingDetail> PmsComponentDetails
        {
            get { return _pmsComponentDetails; }
            set
            {
                _pmsComponentDetails = value;
                RaisePropertyChanged(() => PmsComponentDetails);
            }
        }

        /// <summary>
        /// Starts true, so a new row can be picked until the flag is cleared.
        /// </summary>
        private bool _isComponentSelectableValue = true;

        /// <summary>
        /// Whether the component may still be picked (false once it is mapped).
        /// </summary>
        public bool IsComponentSelectable
        {
            get { return _isComponentSelectableValue; }
            // Not stored on the record, so changing it never marks the entity dirty.
            set { Set(() => IsComponentSelectable, ref _isComponentSelectableValue, value); }
        }
    }
}
