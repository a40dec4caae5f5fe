/*
 * Presents one inspection as a scrollable list item that wraps the menu entity passed to the base
 * class. The design-time constructor fills the entity with sample values for the designer. The
 * runtime constructor builds a readable label for the item's most relevant status and flags
 * whether the inspection is closed and whether defects are linked to it. It then builds the
 * reports menu. Each property setter stores its value and raises change notification, and Cleanup
 * releases the reports menu before handing off to the base.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeInspection;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeInspectionItemViewModel : BaseScrollItem<OfficeInspectionMenuItem>
    {
        #region Local Variables

        /// <summary>
        /// Backing field for IsDefectLinked, set from the entity's linked defect count in the
        /// runtime constructor.
        /// </summary>
        bool _isDefectLinked;
        #endregion

        #region Constructor - IsInDesignMode
        public OfficeInspectionItemViewModel(OfficeInspectionMenuItem entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // Sample values are written only when a designer hosts the view; at runtime this
            // constructor leaves the entity untouched.
            if (IsInDesignMode)
            {
                Entity.CompanyName = "Harbourline Marine Services";
                Entity.InspectionId = "PHOA00002062";
                Entity.InspectionTypeName = "Vessel Inspection Report";
                Entity.InspectionDate = new System.DateTime(2014, 11, 07);
                Entity.Location = "Inchon, South Korea";
                // InspectionType is assigned only here; the runtime constructor never sets it, so
                // at runtime it keeps its default unless a caller sets it.
                InspectionType = InspectionTypes.VesselInspectionReport;
            }
        }
        #endregion


        #region Constructor - Normal
        public OfficeInspectionItemViewModel(OfficeInspectionMenuItem entity, InspectionsFilter? inspectionFilter, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // With a null or empty status list, no label is built and PriorityFilter stays null.
            if (entity.InspectionStatus != null && entity.InspectionStatus.Count > 0)
            {
                // No filter, or All, picks the highest-ranked status through GetPriorityFilter. A
                // specific filter picks that status only if the list contains it; otherwise
                // FirstOrDefault yields the enum's default value.
                var test = (inspectionFilter == null || inspectionFilter == InspectionsFilter.All)
                     ? GetPriorityFilter(entity.InspectionStatus)
                     : entity.InspectionStatus.Where(x => x == inspectionFilter).FirstOrDefault();
                var inspectionFilterTemp = test;

                // The regex puts a space between each lowercase letter and the uppercase letter
                // after it. WithInTime becomes "With In Time", DueIn7Days becomes "Due In7Days"
                // because digits never match, and Overdue is unchanged.
                PriorityFilter = System.Text.RegularExpressions.Regex.Replace(System.Enum.GetName(typeof(InspectionsFilter), inspectionFilterTemp), "[a-z][A-Z]", m => m.Value[0].ToString() + " " + m.Value[1].ToString());
            }

            // Closed is inferred only from the presence of a close date, independent of the status
            // list.
            if (entity.DateClosed != null)
                IsClosed = true;

            // Only a positive linked defect count sets the flag; no entity or a count of zero
            // gives false.
            IsDefectLinked = Entity != null && Entity.LinkedDefectCount > 0 ? true : false;

            GetReports();
        }

        /// <summary>
        /// Ranks the statuses Overdue, DueIn7Days, WithInTime and Closed, and returns the first one
        /// the list contains. For example, [Closed, DueIn7Days] yields DueIn7Days. A list holding
        /// none of these falls back to WithInTime.
        /// </summary>
        private InspectionsFilter GetPriorityFilter(List<InspectionsFilter> filters)
        {
            if (filters.Contains(InspectionsFilter.Overdue))
                return InspectionsFilter.Overdue;
            else if (filters.Contains(InspectionsFilter.DueIn7Days))
                return InspectionsFilter.DueIn7Days;
            else if (filters.Contains(InspectionsFilter.WithInTime))
                return InspectionsFilter.WithInTime;
            else if (filters.Contains(InspectionsFilter.Closed))
                return InspectionsFilter.Closed;
            else
                return InspectionsFilter.WithInTime;
        }

        /// <summary>
        /// Builds the item's reports menu, captioned with the inspection it belongs to.
        /// </summary>
        private void GetReports()
        {
            // The caption is the inspection type name, or null when there is no entity.
            Reports = new MenuItem("Reports", Entity != null ? Entity.InspectionTypeName : null);
        }
        #endregion

        #region Property Overrides

        bool _isClosed;
        InspectionTypes _inspectionType;
        MenuItem _reports;
        string _priorityFilter;
        string _actionCode;
        InspectionsFilter _filter;
        #endregion

        #region IDisposableObject Overrides

        /// <summary>
        /// Cleans up the reports menu through the field, bypassing the Reports setter so no change
        /// notification is raised. The field is then set to null, so a second call skips this step.
        /// </summary>
        public override void Cleanup()
        {
            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            base.Cleanup();
        }
        #endregion

        public InspectionTypes InspectionType
        {
            get { return _inspectionType; }
            // Setters in this class raise notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _inspectionType = value;
                RaisePropertyChanged(() => InspectionType);
            }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                RaisePropertyChanged(() => IsClosed);
            }
        }

        public bool IsDefectLinked
        {
            get { return _isDefectLinked; }
            set
            {
                _isDefectLinked = value;
                RaisePropertyChanged(() => IsDefectLinked);
            }
        }

        /// <summary>
        /// The item's reports menu, built when the item is created.
        /// </summary>
        public MenuItem Reports
        {
            get { return _reports; }
            set
            {
                _reports = value;
                RaisePropertyChanged(() => Reports);
            }
        }

        public string PriorityFilter
        {
            get { return _priorityFilter; }
            set
            {
                _priorityFilter = value;
                RaisePropertyChanged(() => PriorityFilter);
            }
        }
    }
}
