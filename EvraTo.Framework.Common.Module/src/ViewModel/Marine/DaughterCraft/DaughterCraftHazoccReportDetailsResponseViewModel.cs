/*
 * Exposes a DaughterCraftHazoccReportDetailsResponse entity to data binding by wrapping it in a
 * BaseEntityWrapper and forwarding each property to the entity's matching member. Every
 * entity-backed setter follows one sequence: a Changing hook may rewrite the incoming value, the
 * result is compared with the entity's current value, and only a real difference writes to the
 * entity, calls AddConditionalIsDirty and runs the Changed hook. A change notification is raised
 * on every set that reaches a non-null entity. When the wrapped entity is null, getters return
 * null or false and setters do nothing. The one derived member, WorkRelated, is Yes/No text
 * computed once from IsWorkRelated in the constructor that builds a fresh entity.
 */
using System;
using System.Linq.Expressions;

#region

using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftHazoccReportDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftHazoccReportDetailsResponse>
    {
        /// <summary>
        /// Wraps an existing entity, passing false as the base's third argument where the other
        /// constructor passes true. It calls neither OnCreated nor OnInitialised, so WorkRelated
        /// stays null on instances built here.
        /// </summary>
        public DaughterCraftHazoccReportDetailsResponseViewModel(DaughterCraftHazoccReportDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #region View Model Properties
        /// <summary>
        /// Backing text for WorkRelated, written only by OnInitialised; nothing else assigns it.
        /// </summary>
        private string _workRelated;
        /// <summary>
        /// Read-only text derived from IsWorkRelated: true gives "Yes", false gives "No". It is not
        /// recomputed when IsWorkRelated is set later, so after setting IsWorkRelated to true on an
        /// instance that started false, WorkRelated still reads "No" until OnInitialised runs
        /// again.
        /// </summary>
        public string WorkRelated
        {
            get { return _workRelated; }
        }
        #endregion 
        #region Entity Properties
        /// <summary>
        /// Sets the pattern that every entity-backed property below repeats; only the entity
        /// member, the hook names and the value type differ.
        /// </summary>
        public string VesselId
        {
            get
            {
                // A null entity reads as null rather than throwing, so bindings evaluated before
                // an entity is attached show empty values.
                return (Entity != null) ? Entity.VesselId : null;
            }
            set
            {
                // With no entity the assignment is dropped silently: no hook runs and no
                // notification is raised.
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison and receives the value by
                    // reference, so it can normalise or replace it. If it turns the value into the
                    // current one, for example rewriting "ABC " to an existing "ABC", the write,
                    // dirty marking and Changed hook are all skipped.
                    OnVesselIdChanging(ref value);
                    // The static object Equals treats two nulls as equal, so assigning null to an
                    // already null member counts as no change.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Dirty marking follows only an actual difference, so re-assigning the
                        // same value never flags the wrapper as modified.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised even when the value was unchanged, so listeners may receive
                    // notifications with no underlying change. The lambda names the property
                    // directly instead of a string literal, so a rename keeps the notification in
                    // step.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string Identifier
        {
            get
            {
                return (Entity != null) ? Entity.Identifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIdentifierChanging(ref value);
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                        OnIdentifierChanged();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string ShipReferenceNumber
        {
            get
            {
                return (Entity != null) ? Entity.ShipReferenceNumber : null;
            }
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
        /// TypeId and Type are stored in separate entity members; setting one never updates the
        /// other, so callers that change a type must keep both in agreement themselves.
        /// </summary>
        public string TypeId
        {
            get
            {
                return (Entity != null) ? Entity.TypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeIdChanging(ref value);
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        public string Type
        {
            get
            {
                return (Entity != null) ? Entity.Type : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// As with the type pair, CategoryId and Category are set independently and nothing here
        /// keeps them consistent.
        /// </summary>
        public string CategoryId
        {
            get
            {
                return (Entity != null) ? Entity.CategoryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get
            {
                return (Entity != null) ? Entity.Category : null;
            }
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

        /// <summary>
        /// ClassId and Class are independent members; assigning either leaves the other untouched.
        /// </summary>
        public string ClassId
        {
            get
            {
                return (Entity != null) ? Entity.ClassId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnClassIdChanging(ref value);
                    if (!Equals(Entity.ClassId, value))
                    {
                        Entity.ClassId = value;
                        AddConditionalIsDirty();
                        OnClassIdChanged();
                    }
                    RaisePropertyChanged(() => ClassId);
                }
            }
        }

        public string Class
        {
            get
            {
                return (Entity != null) ? Entity.Class : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnClassChanging(ref value);
                    if (!Equals(Entity.Class, value))
                    {
                        Entity.Class = value;
                        AddConditionalIsDirty();
                        OnClassChanged();
                    }
                    RaisePropertyChanged(() => Class);
                }
            }
        }

        /// <summary>
        /// StatusId and Status follow the same rule: each setter writes only its own entity member.
        /// </summary>
        public string StatusId
        {
            get
            {
                return (Entity != null) ? Entity.StatusId : null;
            }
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

        public string Status
        {
            get
            {
                return (Entity != null) ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// For a nullable date the comparison boxes both sides, so null against null is equal and a
        /// value against null is a change. Setting the same date and time twice marks nothing dirty
        /// on the second set.
        /// </summary>
        public DateTime? IncidentDate
        {
            get
            {
                return (Entity != null) ? Entity.IncidentDate : null;
            }
            set
            {
                if (Entity != null)
                {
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
        /// Same nullable-date handling as IncidentDate; no ordering between ReportDate and
        /// IncidentDate is enforced here.
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                return (Entity != null) ? Entity.ReportDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// The severity text is declared before its identifier but, like the other pairs, the two
        /// are written separately and never synchronised.
        /// </summary>
        public string ActualSeverity
        {
            get
            {
                return (Entity != null) ? Entity.ActualSeverity : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualSeverityChanging(ref value);
                    if (!Equals(Entity.ActualSeverity, value))
                    {
                        Entity.ActualSeverity = value;
                        AddConditionalIsDirty();
                        OnActualSeverityChanged();
                    }
                    RaisePropertyChanged(() => ActualSeverity);
                }
            }
        }

        public string ActualSeverityId
        {
            get
            {
                return (Entity != null) ? Entity.ActualSeverityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualSeverityIdChanging(ref value);
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                        OnActualSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        /// <summary>
        /// A null entity reads as false, which is indistinguishable from a real false, so callers
        /// cannot tell a missing entity from an undeleted one through this property.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return (Entity != null) ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Same nullable-date handling as the other dates; no relation to Status or StatusId is
        /// checked when it is set.
        /// </summary>
        public DateTime? ClosedDate
        {
            get
            {
                return (Entity != null) ? Entity.ClosedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnClosedDateChanging(ref value);
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                        OnClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// Setting this does not refresh WorkRelated; only OnInitialised derives that text, so a
        /// view showing both can drift apart after an edit.
        /// </summary>
        public bool IsWorkRelated
        {
            get
            {
                return (Entity != null) ? Entity.IsWorkRelated : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsWorkRelatedChanging(ref value);
                    if (!Equals(Entity.IsWorkRelated, value))
                    {
                        Entity.IsWorkRelated = value;
                        AddConditionalIsDirty();
                        OnIsWorkRelatedChanged();
                    }
                    RaisePropertyChanged(() => IsWorkRelated);
                }
            }
        }
        
        /// <summary>
        /// AppId and ApplicationName are held separately; setting the identifier does not look up
        /// or change the name.
        /// </summary>
        public string AppId
        {
            get
            {
                return (Entity != null) ? Entity.AppId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnAppIdChanging(ref value);
                    if (!Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                        OnAppIdChanged();
                    }
                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        public string ApplicationName
        {
            get
            {
                return (Entity != null) ? Entity.ApplicationName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnApplicationNameChanging(ref value);
                    if (!Equals(Entity.ApplicationName, value))
                    {
                        Entity.ApplicationName = value;
                        AddConditionalIsDirty();
                        OnApplicationNameChanged();
                    }
                    RaisePropertyChanged(() => ApplicationName);
                }
            }
        }

        /// <summary>
        /// Last of the forwarded properties, following the same hook, compare, write, dirty, notify
        /// sequence as the rest.
        /// </summary>
        public string ReportTitle
        {
            get
            {
                return (Entity != null) ? Entity.ReportTitle : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportTitleChanging(ref value);
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                        OnReportTitleChanged();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DaughterCraftHazoccReportDetailsResponseViewModel" /> class.
        /// </summary>
        public DaughterCraftHazoccReportDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DaughterCraftHazoccReportDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs before OnInitialised, so WorkRelated is derived from IsWorkRelated as it stands
            // after any setup done by OnCreated.
            OnCreated();
            // Only this constructor computes WorkRelated; on a new entity IsWorkRelated normally
            // reads false, giving "No" unless OnCreated changed it.
            OnInitialised();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Derives WorkRelated once and announces it, because the field is written directly and no
        /// setter would raise the notification.
        /// </summary>
        private void OnInitialised()
        {
            // Maps the flag to display text: true becomes "Yes", false becomes "No"; no other
            // values are possible.
            _workRelated = IsWorkRelated ? "Yes" : "No";
            // Needed because assigning the backing field directly raises nothing; without it a
            // binding already attached would keep showing the old text.
            RaisePropertyChanged(() => WorkRelated);
        }
        #endregion
        /// <summary>
        /// Each Changing and Changed pair below is a partial method hook. Under C# rules, when no
        /// implementation is supplied the calls to it are omitted entirely, so the setters reduce
        /// to compare, write, dirty and notify.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnIdentifierChanging(ref string value);
        partial void OnIdentifierChanged();
        partial void OnShipReferenceNumberChanging(ref string value);
        partial void OnShipReferenceNumberChanged();
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnClassIdChanging(ref string value);
        partial void OnClassIdChanged();
        partial void OnClassChanging(ref string value);
        partial void OnClassChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        /// <summary>
        /// Date hooks take DateTime? by reference, so an implementation may clear a date to null or
        /// adjust it before it is compared.
        /// </summary>
        partial void OnIncidentDateChanging(ref DateTime? value);
        partial void OnIncidentDateChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnActualSeverityChanging(ref string value);
        partial void OnActualSeverityChanged();
        partial void OnActualSeverityIdChanging(ref string value);
        partial void OnActualSeverityIdChanged();
        /// <summary>
        /// Boolean hooks may flip the incoming value; flipping it back to the current state makes
        /// the set a no-op apart from the notification.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        /// <summary>
        /// An implementation of the IsWorkRelated hooks is one place that could refresh
        /// WorkRelated, since the setter itself does not.
        /// </summary>
        partial void OnIsWorkRelatedChanging(ref bool value);
        partial void OnIsWorkRelatedChanged();
        partial void OnAppIdChanging(ref string value);
        partial void OnAppIdChanged();
        partial void OnApplicationNameChanging(ref string value);
        partial void OnApplicationNameChanged();
        /// <summary>
        /// Last hook pair; like the others it only runs while an entity is attached, because the
        /// setter returns early on a null entity.
        /// </summary>
        partial void OnReportTitleChanging(ref string value);
        partial void OnReportTitleChanged();
    }
}
