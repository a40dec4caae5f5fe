/*
 * Wraps a replication detail request entity for binding, with nullable filter, office, site and
 * active fields that read and write through to the entity. Changing ReportViewFilter drives the
 * other two filter fields. OnReportViewFilterChanged decides whether a filter value applies and
 * sets its unit and read-only state. It then either starts an asynchronous fetch of the value from
 * the replication service or resets it to zero. Every entity-backed setter calls
 * AddConditionalIsDirty only on a real change and raises a change notification on each write while
 * an entity exists.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReplicationDetailRequestViewModel : BaseEntityWrapper<ReplicationDetailRequest>
    {
        public ReplicationPackageFilter? ReportViewFilter
        {
            // Null without an entity, the same as no filter selected.
            get { return Entity == null ? default(ReplicationPackageFilter?) : Entity.ReportViewFilter; }
            set
            {
                if (Entity != null)
                {
                    // The filter reaction runs only on a real change, so reassigning the same
                    // filter neither refetches the value nor resets it.
                    if (!Equals(Entity.ReportViewFilter, value))
                    {
                        Entity.ReportViewFilter = value;
                        AddConditionalIsDirty();
                        OnReportViewFilterChanged();
                    }

                    RaisePropertyChanged(() => ReportViewFilter);
                }
            }
        }

        public string TechnicalOfficeId
        {
            get { return Entity?.TechnicalOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOfficeId, value))
                    {
                        Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalOfficeId);
                }
            }
        }

        public TransportType? TransportTypeFilter
        {
            get { return Entity == null ? default(TransportType?) : Entity.TransportTypeFilter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportTypeFilter, value))
                    {
                        Entity.TransportTypeFilter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransportTypeFilter);
                }
            }
        }

        public bool? IsActive
        {
            get { return Entity == null ? default(bool?) : Entity.IsActive; }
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

        public int? SiteId
        {
            get { return Entity == null ? default(int?) : Entity.SiteId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public decimal? ReportViewFilterValue
        {
            get { return Entity == null ? default(decimal?) : Entity.ReportViewFilterValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportViewFilterValue, value))
                    {
                        Entity.ReportViewFilterValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportViewFilterValue);
                }
            }
        }

        /// <summary>
        /// Worked cases: File_Size_Greater_Than or Not_Received_File_with_Size makes the value
        /// editable with unit "GB"; Not_Updated_Since_Days and the two Time_Since filters use
        /// "Days"; any other filter, including null, sets the value to 0 and makes it read-only.
        /// </summary>
        private void OnReportViewFilterChanged()
        {
            switch (ReportViewFilter)
            {
                case ReplicationPackageFilter.Not_Updated_Since_Days:
                case ReplicationPackageFilter.Not_Received_File_with_Size:
                case ReplicationPackageFilter.File_Size_Greater_Than:
                case ReplicationPackageFilter.Time_Since_1st_Package_Received:
                case ReplicationPackageFilter.Time_Since_Last_Package_Received:
                    // The returned Task is not awaited, so the read-only flag and unit below are
                    // set first, and ReportViewFilterValue is replaced later when the service call
                    // completes.
                    GetFilterValueAsync();
                    IsReportViewFilterValueReadOnly = false;
                    if ((ReportViewFilter == ReplicationPackageFilter.Not_Received_File_with_Size)
                        || (ReportViewFilter == ReplicationPackageFilter.File_Size_Greater_Than))
                    {
                        ReportViewFilterValueType = "GB";
                    }
                    else
                    {
                        ReportViewFilterValueType = "Days";
                    }
                    break;
                default:
                    // Goes through the ReportViewFilterValue setter, so the zero is written to the
                    // entity, passed to AddConditionalIsDirty if it differs, and notified.
                    ReportViewFilterValue = 0;
                    IsReportViewFilterValueReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Fetches the value for the current filter from the replication core API with a token from
        /// CreateCurrentCancelationToken, and stores the result through the ReportViewFilterValue
        /// setter.
        /// </summary>
        private async Task GetFilterValueAsync()
        {
            // A cancelled request ends quietly and leaves ReportViewFilterValue unchanged.
            try
            {
                // Only started from the switch cases that match a named filter, so
                // ReportViewFilter has a value when .Value is read here.
                ReportViewFilterValue = await VMService.DataService.ReplicationCoreAPI.GetControlRoomRptFltrViewValue(ReportViewFilter.Value, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
        }


        /// <summary>
        /// Kept on the entity like the data fields, so toggling it through a filter change also
        /// goes through AddConditionalIsDirty.
        /// </summary>
        public bool IsReportViewFilterValueReadOnly
        {
            get { return Entity != null ? Entity.IsReportViewFilterValueReadOnly : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReportViewFilterValueReadOnly, value))
                    {
                        Entity.IsReportViewFilterValueReadOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsReportViewFilterValueReadOnly);
                }
            }
        }

        /// <summary>
        /// Unit text for the filter value, set to "GB" or "Days" by OnReportViewFilterChanged and
        /// left as it was when the filter resets the value to zero.
        /// </summary>
        public string ReportViewFilterValueType
        {
            get { return Entity != null ? Entity.ReportViewFilterValueType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportViewFilterValueType, value))
                    {
                        Entity.ReportViewFilterValueType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportViewFilterValueType);
                }
            }
        }

        #region Constructors

        public ReplicationDetailRequestViewModel(ReplicationDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument; the context-only
        /// constructors pass true along with a new entity.
        /// </summary>
        public ReplicationDetailRequestViewModel(ReplicationDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ReplicationDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new empty ReplicationDetailRequest; no filter reaction runs until
        /// ReportViewFilter is assigned a different value.
        /// </summary>
        public ReplicationDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReplicationDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// With no base arguments, the accessors' null checks make reads return defaults and writes
        /// do nothing while Entity is unset.
        /// </summary>
        public ReplicationDetailRequestViewModel()
        {
        }

        #endregion
    }
}
