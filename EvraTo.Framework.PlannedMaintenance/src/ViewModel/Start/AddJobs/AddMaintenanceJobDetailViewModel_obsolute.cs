/*
 * Builds the detail view for one maintenance job as a tab collection: a details tab and a
 * resources tab share the same job object and change callback, and an audit tab joins them only in
 * edit mode. Validation, save marking, dirty checks and dirty clearing each loop over those tabs.
 * Cleanup releases the shared job before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    [Obsolete]
    public class AddMaintenanceJobDetailViewModel_obsolute : DetailViewModel
    {
        /// <summary>
        /// Passed unchanged to both editable tabs so their edits can be reported back to whoever
        /// supplied it.
        /// </summary>
        public Action ValueChanged;

        private readonly bool _createCopy;

        private readonly string _vesselId;

        private readonly string _selectedSystemAreaId;

        private readonly bool _isInEditMode;

        private MaintenanceJobViewModel _sharedObject;
        public MaintenanceJobViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                this.Set(() => this.SharedObject, ref this._sharedObject, value);
            }
        }

        public AddMaintenanceJobDetailViewModel_obsolute(INavigationContext context, string vesselId, MaintenanceJobViewModel sharedObject, Action valueChanged, bool createCopy, string selectedSystemAreaId, bool isInEditMode)
            : base(context)
        {
            this._createCopy = createCopy;
            this._selectedSystemAreaId = selectedSystemAreaId;
            this.ValueChanged = valueChanged;
            this.SharedObject = sharedObject;
            this._vesselId = vesselId;
            this._isInEditMode = isInEditMode;
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // Reads PjbId, so SharedObject must be set before the items are initialised; the audit
            // tab is built every time but only added below.
            JobAuditTabViewModel jobAudit = new JobAuditTabViewModel(this.NavigationContext, this.SharedObject.PjbId);

            TabCollectionViewModel Items = new TabCollectionViewModel(this.NavigationContext, true, new TabItemViewModel[]
            {
                new JobDetailsTabViewModel(this.NavigationContext, true, this._vesselId, this.SharedObject, this.ValueChanged, this._selectedSystemAreaId, this._createCopy, false),
                new JobResourceRequiredTabViewModel(this.NavigationContext, true, this._vesselId, this.SharedObject, this.ValueChanged)
            });

            if (_isInEditMode)
            {
                Items.Add(jobAudit);
            }
            return Items;
        }

        public override bool Validate()
        {
            bool isValid = true;
            // Uses &= rather than && so every tab's Validate still runs after an earlier one
            // fails.
            foreach (TabItemViewModel tabItem in this.Items)
            {
                isValid &= tabItem.Validate();
            }
            // Base validation is evaluated first; the tab results are combined only if it passes.
            return base.Validate() && isValid;
        }

        public void SetSave()
        {
            foreach (object item in this.Items)
            {
                // Exact type comparison, so subclasses of these tabs and the audit tab are not
                // marked for saving.
                if (item.GetType() == typeof(JobDetailsTabViewModel))
                {
                    ((JobDetailsTabViewModel)item).SetSave();
                }
                else if (item.GetType() == typeof(JobResourceRequiredTabViewModel))
                {
                    ((JobResourceRequiredTabViewModel)item).SetSave();
                }
            }
        }

        public bool CheckAnyTabItemDirty()
        {
            var isDirty = false;
            // Stops at the first dirty tab; the cast assumes every item is a TabItemViewModel and
            // throws otherwise.
            foreach (var item in this.Items)
            {
                var tab = ((TabItemViewModel)item);
                if (tab.IsDirty)
                {
                    isDirty = true;
                    break;
                }
            }
            return isDirty;
        }

        public void ClearIsDirtyFromAllTabs()
        {
            // With no items, the navigation context's dirty flag is also left untouched.
            if (this.Items != null)
            {
                foreach (var item in this.Items)
                {
                    ((TabItemViewModel)item).ClearIsDirty();
                }

                if (this.NavigationContext != null)
                {
                    this.NavigationContext.ClearIsDirty();
                }
            }
        }

        public override void Cleanup()
        {
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                // Nulling the field makes a second Cleanup call skip the job's cleanup.
                this.SharedObject = null;
            }
            base.Cleanup();
        }
    }
}
