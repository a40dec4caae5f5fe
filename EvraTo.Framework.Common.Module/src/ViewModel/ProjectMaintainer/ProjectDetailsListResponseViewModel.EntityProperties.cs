/*
 * Wraps a project list row so its fields can be edited through bindings and adds the links that
 * open related lists. Each entity-backed property writes straight to the wrapped entity, marks the
 * row dirty on a real change, and gives optional partial hooks a chance to adjust the value before
 * the comparison and to react after the write. A second group of properties holds display data
 * such as counts, names and sort position on the view model only. Four lazily cached commands
 * navigate with this row's ProjectId: three open the shared linked-items view with one Is* flag
 * set, and one opens the mapped-vessel dialog.
 */
#region Namespace

using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.ProjectMaintainer
{
    public partial class ProjectDetailsListResponseViewModel
    {
        #region Properties

        /// <summary>
        /// Every setter below follows the same pattern. With no Entity the assignment is silently
        /// dropped. The Changing hook may rewrite the value by ref before it is compared.
        /// </summary>
        public string ProjectId
        {
            // Reads null both when there is no entity and when the entity field is unset, so a
            // freshly constructed row shows null here.
            get { return this.Entity?.projectId; }
            set
            {
                if (this.Entity != null)
				{
					// When no part of the class implements this hook, the call does nothing and
					// value is compared exactly as it was assigned.
					OnProjectIdChanging(ref value);

					// The dirty flag and the Changed hook fire only on a real change.
					// PropertyChanged is raised even when the value is unchanged, so bindings
					// refresh after a hook rewrites the value.
					if (this.Entity.projectId != value)
                    {
                        this.Entity.projectId = value;
                        // Runs after the entity field already holds the new value and before the
                        // Changed hook, so the hook sees the updated entity.
                        this.AddConditionalIsDirty();
                        OnProjectIdChanged();                        
                    }
                    RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }

        public string ProjectName
        {
            get { return this.Entity?.projectName; }
            set
            {
                if (this.Entity != null)
				{
					OnProjectNameChanging(ref value);

					// The string comparison is ordinal and case-sensitive, so changing "Dock" to
					// "dock" or adding a trailing space counts as a change and marks the row
					// dirty.
					if (this.Entity.projectName != value)
                    {
                        this.Entity.projectName = value;
                        this.AddConditionalIsDirty();
                        OnProjectNameChanged();                        
                    }
                    RaisePropertyChanged(() => this.ProjectName);
                }
            }
        }

        public string ProjectLongDescription
        {
            get { return this.Entity?.projectLongDescription; }
            set
            {
                if (this.Entity != null)
				{
					OnProjectLongDescriptionChanging(ref value);

					if (this.Entity.projectLongDescription != value)
                    {
                        this.Entity.projectLongDescription = value;
                        this.AddConditionalIsDirty();
                        OnProjectLongDescriptionChanged();                        
                    }
                    RaisePropertyChanged(() => this.ProjectLongDescription);
                }
            }
        }

        public string ProjectCode
        {
            get { return this.Entity?.projectCode; }
            set
            {
                if (this.Entity != null)
				{
					OnProjectCodeChanging(ref value);

					if (this.Entity.projectCode != value)
                    {
                        this.Entity.projectCode = value;
                        this.AddConditionalIsDirty();
                        OnProjectCodeChanged();                        
                    }
                    RaisePropertyChanged(() => this.ProjectCode);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return this.Entity?.startDate; }
            set
            {
                if (this.Entity != null)
				{
					OnStartDateChanging(ref value);

					// Lifted DateTime? comparison: null against any value is a change, two nulls
					// are equal, and a different time of day on the same date is also a change,
					// although the StartDate validation compares only the Date part.
					if (this.Entity.startDate != value)
                    {
                        this.Entity.startDate = value;
                        this.AddConditionalIsDirty();
                        OnStartDateChanged();                        
                    }
                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return this.Entity?.endDate; }
            set
            {
                if (this.Entity != null)
				{
					OnEndDateChanging(ref value);

					// Only EndDate is written here; the StartDate rule that compares the two dates
					// belongs to StartDate, so it is not re-evaluated by this setter itself.
					if (this.Entity.endDate != value)
                    {
                        this.Entity.endDate = value;
                        this.AddConditionalIsDirty();
                        OnEndDateChanged();                        
                    }
                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        public string MlaIdStatus
        {
            get { return this.Entity?.mlaIdStatus; }
            set
            {
                if (this.Entity != null)
				{
					// Changing the status does not change IsActive here; SaveDetails maps the
					// Active and Deactive keys onto isActive only when the row is saved.
					OnMlaIdStatusChanging(ref value);

					if (this.Entity.mlaIdStatus != value)
                    {
                        this.Entity.mlaIdStatus = value;
                        this.AddConditionalIsDirty();
                        OnMlaIdStatusChanged();                        
                    }
                    RaisePropertyChanged(() => this.MlaIdStatus);
                }
            }
        }

        public string MlaIdCategory
        {
            get { return this.Entity?.mlaIdCategory; }
            set
            {
                if (this.Entity != null)
				{
					OnMlaIdCategoryChanging(ref value);

					if (this.Entity.mlaIdCategory != value)
                    {
                        this.Entity.mlaIdCategory = value;
                        this.AddConditionalIsDirty();
                        OnMlaIdCategoryChanged();                        
                    }
                    RaisePropertyChanged(() => this.MlaIdCategory);
                }
            }
        }

        /// <summary>
        /// IsActive is also overwritten from the status by SaveDetails, so a value set here may not
        /// survive a save when the status is Active or Deactive.
        /// </summary>
        public bool? IsActive
        {
            get { return this.Entity?.isActive; }
            set
            {
                if (this.Entity != null)
				{
					OnIsActiveChanging(ref value);

					// Nullable comparison, so moving from null to false counts as a change and
					// marks the row dirty even though neither value means active.
					if (this.Entity.isActive != value)
                    {
                        this.Entity.isActive = value;
                        this.AddConditionalIsDirty();
                        OnIsActiveChanged();                        
                    }
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        /// <summary>
        /// The count is stored on the entity and marks the row dirty like an edited field, even
        /// though the user does not type it.
        /// </summary>
        public int? MappedVesselCount
        {
            get { return this.Entity?.mappedVesselCount; }
            set
            {
                if (this.Entity != null)
				{
					OnMappedVesselCountChanging(ref value);

					// Moving from null to 0 is treated as a change, the same as any other
					// differing count.
					if (this.Entity.mappedVesselCount != value)
                    {
                        this.Entity.mappedVesselCount = value;
                        this.AddConditionalIsDirty();
                        OnMappedVesselCountChanged();                        
                    }
                    RaisePropertyChanged(() => this.MappedVesselCount);
                }
            }
        }

        #endregion
        /// <summary>
        /// These hooks return void and take the value by ref, so an implementation can only rewrite
        /// the incoming value or react after a write; it cannot cancel an assignment.
        /// </summary>
        partial void OnProjectIdChanging(ref string value);
        partial void OnProjectIdChanged();
        partial void OnProjectNameChanging(ref string value);
        partial void OnProjectNameChanged();
        partial void OnProjectLongDescriptionChanging(ref string value);
        partial void OnProjectLongDescriptionChanged();
        partial void OnProjectCodeChanging(ref string value);
        partial void OnProjectCodeChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnMlaIdCategoryChanging(ref string value);
        partial void OnMlaIdCategoryChanged();
        partial void OnIsActiveChanging(ref bool? value);
        partial void OnIsActiveChanged();
        partial void OnMappedVesselCountChanging(ref int? value);
        partial void OnMappedVesselCountChanged();
    }

    public partial class ProjectDetailsListResponseViewModel
    {
        #region Extra properties
        /// <summary>
        /// The properties below live only on the view model. They never touch the entity or the
        /// dirty state, and Set raises PropertyChanged only when the value differs.
        /// </summary>
        private int _serialNo;
        /// <summary>
        /// A plain display number kept apart from the entity, so renumbering rows never makes them
        /// dirty or sends anything to SaveDetails.
        /// </summary>
        public int SerialNo { get { return _serialNo; } set { Set(() => this.SerialNo, ref _serialNo, value); } }

        private int _linkedOrdersCount;
        public int LinkedOrdersCount { get { return _linkedOrdersCount; } set { Set(() => this.LinkedOrdersCount, ref _linkedOrdersCount, value); } }

        private int _linkedDefectsCount;
        public int LinkedDefectsCount { get { return _linkedDefectsCount; } set { Set(() => this.LinkedDefectsCount, ref _linkedDefectsCount, value); } }

        private int _linkedInvoicesCount;
        public int LinkedInvoicesCount { get { return _linkedInvoicesCount; } set { Set(() => this.LinkedInvoicesCount, ref _linkedInvoicesCount, value); } }

        private string _statusName;
        /// <summary>
        /// Held separately from MlaIdStatus, so setting the status key does not refresh this name;
        /// whoever sets the key must also set the name.
        /// </summary>
        public string StatusName { get { return _statusName; } set { Set(() => this.StatusName, ref _statusName, value); } }
        

        private string _categoryName;
        /// <summary>
        /// Held separately from MlaIdCategory in the same way; a changed category key leaves this
        /// name stale until it is set again.
        /// </summary>
        public string CategoryName { get { return _categoryName; } set { Set(() => this.CategoryName, ref _categoryName, value); } }
        
        private int _sortIndex;
        /// <summary>
        /// Changing the sort position raises PropertyChanged only, with no effect on the entity or
        /// the dirty state.
        /// </summary>
        public int SortIndex { get { return _sortIndex; } set { Set(() => this.SortIndex, ref _sortIndex, value); } }

        /// <summary>
        /// Commands are created lazily on first access and cached, so bindings always get the same
        /// instance. They have no CanExecute and are always enabled.
        /// </summary>
        private RelayCommand _openLinkedOrderCommand = null;
        public RelayCommand OpenLinkedOrderCommand
        {
            get
            {
                // The delegate is bound once, at first access, to OpenLinkedOrder.
                return _openLinkedOrderCommand ?? (_openLinkedOrderCommand = new RelayCommand(OpenLinkedOrder));
            }
        }

        private RelayCommand _openLinkedDefectCommand = null;
        public RelayCommand OpenLinkedDefectCommand
        {
            get
            {
                return _openLinkedDefectCommand ?? (_openLinkedDefectCommand = new RelayCommand(OpenLinkedDefect));
            }
        }

        private RelayCommand _openLinkedInvoiceCommand = null;
        public RelayCommand OpenLinkedInvoiceCommand
        {
            get
            {
                return _openLinkedInvoiceCommand ?? (_openLinkedInvoiceCommand = new RelayCommand(OpenLinkedInvoice));
            }
        }

        private RelayCommand _navigateToMappedVesselCommand = null;
        public RelayCommand NavigateToMappedVesselCommand
        {
            get
            {
                // Opens the mapped-vessel dialog through NavigateToMapVesselTab, declared in the
                // other part of this class, which passes both ProjectId and the row ID.
                return _navigateToMappedVesselCommand ?? (_navigateToMappedVesselCommand = new RelayCommand(NavigateToMapVesselTab));
            }
        }
        #endregion

        
        #region Private Methods
        /// <summary>
        /// The linked order, defect and invoice commands share one navigation target. Only the Is*
        /// flag in the parameter tells the view which list to show, so exactly one flag should be
        /// set each time.
        /// </summary>
        private void OpenLinkedOrder()
        {
            // Only ProjectId is passed, not the row ID, so the target view looks up links by
            // project.
            var param = new MarineMaintenanceParameter
            {
                ProjectId = this.ProjectId,
                IsLinkedOrder = true
            };

            // ProjectId is read when the command runs, not when it is created, so a row whose
            // entity has no projectId navigates with a null ProjectId.
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToLinkedOrderDefectNavigateView(NavigationContext, param);
        }


        private void OpenLinkedDefect()
        {
            // Sets only IsLinkedDefect; the other Is* flags are not set by this initializer, which
            // is what tells the shared view to show defects.
            var param = new MarineMaintenanceParameter
            {
                ProjectId = this.ProjectId,                
                IsLinkedDefect = true
            };

            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToLinkedOrderDefectNavigateView(NavigationContext, param);
        }

        private void OpenLinkedInvoice()
        {
            // Sets only IsLinkedInvoice, so the same target view shows invoices for this project.
            var param = new MarineMaintenanceParameter
            {
                ProjectId = this.ProjectId,                
                IsLinkedInvoice = true
            };

            // Same navigation call as the order and defect commands; only the flag in param
            // differs.
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToLinkedOrderDefectNavigateView(NavigationContext, param);
        }
        #endregion
    }
}
