/*
 * Wraps a request to reopen an office report so that a view can edit it. Each property passes
 * straight through to the entity and follows the same order: the Changing hook may rewrite the
 * value, the value is compared with the stored one, and only a difference is written, marked dirty
 * and sent to the Changed hook. A change notification follows whether or not anything was stored.
 * The constructor wraps a new request entity and then runs the creation and initialisation hooks
 * in that order.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows.Threading;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using Shared = EvraTo.Framework.Common.Model.Marine;
using SharedContract = EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Data.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class ReopenOfficeReportRequestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.ReopenOfficeReportRequest>
    {
        /// <summary>
        /// The properties of the reopen request follow the same pattern: no entity means a null
        /// read and an ignored write, and only a changed value marks the record dirty.
        /// </summary>
        public string ReportId
        {
            get { return Entity != null ? Entity.ReportId : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by ref, so for example a hook that turns "" into
                    // null makes a null stored ReportId compare equal and skips the write.
                    OnReportIdChanging(ref value);
                    // Equals on two strings compares their text, not their references, so an equal
                    // value from another string instance still counts as unchanged.
                    if (!Equals(Entity.ReportId, value))
                    {
                        Entity.ReportId = value;
                        // Dirty marking comes after the entity write and before the Changed hook,
                        // so the hook sees both the new value and the dirty state.
                        AddConditionalIsDirty();
                        OnReportIdChanged();
                    }
                    // Raised even when nothing was stored, so a binding gets the hook-adjusted
                    // value back.
                    RaisePropertyChanged(() => ReportId);
                }
            }
        }

        /// <summary>
        /// Stored as free text; no check against a fixed list of categories is made here.
        /// </summary>
        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public string ReportType
        {
            get { return Entity != null ? Entity.ReportType : null; }
            set
            {
                if (Entity != null)
                {
                    OnReportTypeChanging(ref value);
                    if (!Equals(Entity.ReportType, value))
                    {
                        Entity.ReportType = value;
                        AddConditionalIsDirty();
                        OnReportTypeChanged();
                    }
                    RaisePropertyChanged(() => ReportType);
                }
            }
        }

        /// <summary>
        /// Passes through to the entity's ShipReferenceNumber; any string, including an empty one,
        /// counts as a change from null.
        /// </summary>
        public string ShipReferenceNumber
        {
            get { return Entity != null ? Entity.ShipReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnShipReferenceNumberChanging(ref value);
                    if (!Equals(Entity.ShipReferenceNumber, value))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnShipReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Null means no incident date was given, and it is stored as null.
        /// </summary>
        public DateTime? IncidentDate
        {
            get { return Entity != null ? Entity.IncidentDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // The hook can change or clear the date before the comparison, and a null date
                    // compared with a stored null counts as unchanged.
                    OnIncidentDateChanging(ref value);
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                        OnIncidentDateChanged();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }

        /// <summary>
        /// Set like any other field: nothing here fills it in automatically when a request is
        /// created.
        /// </summary>
        public string ReopenedBy
        {
            get { return Entity != null ? Entity.ReopenedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnReopenedByChanging(ref value);
                    if (!Equals(Entity.ReopenedBy, value))
                    {
                        Entity.ReopenedBy = value;
                        AddConditionalIsDirty();
                        OnReopenedByChanged();
                    }
                    RaisePropertyChanged(() => ReopenedBy);
                }
            }
        }

        /// <summary>
        /// Free text with no length or blank check in this class.
        /// </summary>
        public string ReopenComments
        {
            get { return Entity != null ? Entity.ReopenComments : null; }
            set
            {
                if (Entity != null)
                {
                    OnReopenCommentsChanging(ref value);
                    if (!Equals(Entity.ReopenComments, value))
                    {
                        Entity.ReopenComments = value;
                        AddConditionalIsDirty();
                        OnReopenCommentsChanged();
                    }
                    RaisePropertyChanged(() => ReopenComments);
                }
            }
        }

        /// <summary>
        /// The status is kept as a plain string and is not checked here; any value, including null,
        /// is written to the entity.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// A fresh request entity is created for every instance. This class has no ExecuteSave
        /// override and no field validations.
        /// </summary>
        public ReopenOfficeReportRequestViewModel(INavigationContext context,
                                bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.ReopenOfficeReportRequest(), context, true, isStartMarkingDirty, true)
        {
            // Creation hooks run first, while the entity is still the freshly created request.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each property has a Changing and a Changed hook pair, and like any C# partial method
        /// without a body, an unimplemented one is dropped along with its calls.
        /// </summary>
        partial void OnReportIdChanging(ref string value);
        partial void OnReportIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnReportTypeChanging(ref string value);
        partial void OnReportTypeChanged();
        partial void OnShipReferenceNumberChanging(ref string value);
        partial void OnShipReferenceNumberChanged();
        partial void OnIncidentDateChanging(ref DateTime? value);
        partial void OnIncidentDateChanged();
        partial void OnReopenedByChanging(ref string value);
        partial void OnReopenedByChanged();
        partial void OnReopenCommentsChanging(ref string value);
        partial void OnReopenCommentsChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}
