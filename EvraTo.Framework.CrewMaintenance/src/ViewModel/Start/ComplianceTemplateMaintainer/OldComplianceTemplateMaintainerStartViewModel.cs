/*
 * Runs a list/detail start screen for compliance templates that also hosts an editable
 * substitution collection with its own save and cancel commands. The side-list and detail
 * factories store what they create in properties, and the side list's RefreshSubstitutionTab event
 * resets a first-load flag so the substitution collection is rebuilt the next time IsTabSelected
 * turns false. Save and cancel are enabled only while the substitution collection's navigation
 * context is dirty, and that context's IsDirtyChanged event re-evaluates them. A successful save
 * or a confirmed cancel clears the dirty flag and swaps in a freshly refreshed collection. Cleanup
 * releases the side list, detail and collection before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Substitution;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    public class OldComplianceTemplateMaintainerStartViewModel : ListDetailViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields And Properties
        /// <summary>
        /// Setting this to false is what first builds the substitution collection.
        /// </summary>
        private bool _isTabSelected = false;
        public bool IsTabSelected
        {
            get { return _isTabSelected; }
            set
            {
                // The new value is dropped without notice when no detail exists yet, and dropped
                // with a warning when the context has unsaved changes.
                if (ComplianceTemplateDetail != null && !this.NavigationContext.IsDirty)
                {
                    // Set returns true only when the value actually changes, so assigning the
                    // current value skips the side-list notification and the collection build.
                    if (Set(() => IsTabSelected, ref _isTabSelected, value))
                    {
                        if (ComplianceTemplateSideList != null)
                        {
                            ComplianceTemplateSideList.RaiseCommandChanges(value);
                        }
                        // The collection is built only on the first switch to false, or on the
                        // first switch after the side list raised RefreshSubstitutionTab and reset
                        // the flag.
                        if (!value && _isFirstTimeLoad)
                        {
                            SubstitutionCollection = new SubstitutionEditableCollectionViewModel(this.NavigationContext);
                            SubstitutionCollection.Refresh();
                            // Without this subscription the save and cancel commands would not
                            // re-query CanExecute as substitution edits make the context dirty or
                            // clean.
                            SubstitutionCollection.NavigationContext.IsDirtyChanged += OnSunstitutionNavigationContextIsDirtyChanged;
                            _isFirstTimeLoad = false;
                        }
                    }
                }
                // The warning shows whenever the context is dirty, so a blocked tab change always
                // gets this message.
                if (this.NavigationContext.IsDirty)
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has changes! Save or Cancel to proceed.");
            }
        }

        private ComplianceTemplateMaintainerStartItemsViewModel _complianceTemplateSideList = null;
        public ComplianceTemplateMaintainerStartItemsViewModel ComplianceTemplateSideList
        {
            get { return _complianceTemplateSideList; }
            set
            {
                Set(() => ComplianceTemplateSideList, ref _complianceTemplateSideList, value);
            }
        }

        private ComplianceTemplateMaintainerStartItemViewModel _complianceTemplateDetail = null;
        public ComplianceTemplateMaintainerStartItemViewModel ComplianceTemplateDetail
        {
            get { return _complianceTemplateDetail; }
            set
            {
                Set(() => ComplianceTemplateDetail, ref _complianceTemplateDetail, value);
            }
        }

        private SubstitutionEditableCollectionViewModel _substitutionCollection = null;
        public SubstitutionEditableCollectionViewModel SubstitutionCollection
        {
            get
            {
                return _substitutionCollection;
            }
            set
            {
                Set(() => SubstitutionCollection, ref _substitutionCollection, value);
            }
        }

        /// <summary>
        /// Created lazily on first read and cached until Cleanup drops it.
        /// </summary>
        private RelayCommand _sunstitutionSaveCommand = null;
        public RelayCommand SunstitutionSaveCommand
        {
            get
            {
                return _sunstitutionSaveCommand ?? (_sunstitutionSaveCommand = new RelayCommand(SubstitutionSave, CanSubstitutionSave));
            }
        }

        private RelayCommand _sunstitutionCancelCommand = null;
        public RelayCommand SunstitutionCancelCommand
        {
            get
            {
                return _sunstitutionCancelCommand ?? (_sunstitutionCancelCommand = new RelayCommand(SubstitutionCancel, CanSubstitutionCancel));
            }
        }

        /// <summary>
        /// Stays true until the substitution collection is first built; the side list's
        /// RefreshSubstitutionTab event sets it back to true.
        /// </summary>
        private bool _isFirstTimeLoad = true;

        #endregion

        /// <summary>
        /// In design mode only a design context is hooked, and Initialise and Refresh are skipped.
        /// </summary>
        public OldComplianceTemplateMaintainerStartViewModel(INavigationContext navigationContext, object parameter = null)
            : base("Compliance Template Maintainer", "Compliance Template Maintainer", new ResourceIcon("SubmitForApprovalJobGeometry"))
        {
            if (this.IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
            else
            {
                HookContext(navigationContext);
                // Raised so bindings pick up the context that HookContext just attached.
                this.RaisePropertyChanged(() => this.NavigationContext);
                Initialise();
                this.Refresh(parameter);
            }
        }

        protected override void Initialise()
        {
            base.Initialise();
            // This assignment takes effect only if a detail already exists and the context is
            // clean; otherwise the setter ignores it.
            IsTabSelected = true;
            // Raised explicitly so bindings read the current value even when the setter changed
            // nothing.
            this.RaisePropertyChanged(() => this.IsTabSelected);
        }

        protected override INavigationChild CreateDetail()
        {
            return ComplianceTemplateDetail = new ComplianceTemplateMaintainerStartItemViewModel(this.NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            ComplianceTemplateSideList = new ComplianceTemplateMaintainerStartItemsViewModel(this.NavigationContext);
            // Only the flag is reset here; the collection itself is rebuilt the next time
            // IsTabSelected turns false.
            ComplianceTemplateSideList.RefreshSubstitutionTab += () => { _isFirstTimeLoad = true; };
            return ComplianceTemplateSideList;
        }

        /// <summary>
        /// Releases the current cancellation token first, then notifies only the substitution
        /// commands that have already been created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            ReleaseCurrentCancelationToken();
            if (_sunstitutionCancelCommand != null)
                _sunstitutionCancelCommand.RaiseCanExecuteChanged();
            if (_sunstitutionSaveCommand != null)
                _sunstitutionSaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Does nothing when the collection is null, or empty with no queued removals. The request combines edited rows with
        /// rows queued for removal, so one call applies both.
        /// </summary>
        private async void SubstitutionSave()
        {
            if (SubstitutionCollection != null && (SubstitutionCollection.Any() || (SubstitutionCollection.RemoveSubstitutionDetails != null && SubstitutionCollection.RemoveSubstitutionDetails.Any())))
            {
                // Only dirty rows are sent. For example, five rows with two edited plus one queued
                // removal gives a request of three items.
                List<CrewTrainingMatrixItemSubstitutionDetailsResponse> request = SubstitutionCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList();
                if (SubstitutionCollection.RemoveSubstitutionDetails != null && SubstitutionCollection.RemoveSubstitutionDetails.Any())
                {
                    request.AddRange(SubstitutionCollection.RemoveSubstitutionDetails);
                }
                AddIsBusy();
                bool responseSuccess = false;
                try
                {
                    // Cancellation is swallowed and leaves responseSuccess false, so nothing is
                    // cleared or reloaded; no other exception is caught here.
                    responseSuccess = await this.VMService.DataService.CrewComplianceAPI.SaveCRWTrainingMatrixItemSubstitutionDetails(request, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy indicator is removed even when the call throws.
                    this.RemoveIsBusy();
                }
                if (responseSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Substitution saved successfully.");
                    if (NavigationContext != null)
                        NavigationContext.ClearIsDirty();
                    if (SubstitutionCollection != null)
                    {
                        // The collection is replaced with a newly loaded one rather than reset in
                        // place, which drops saved edits and queued removals.
                        SubstitutionCollection = new SubstitutionEditableCollectionViewModel(this.NavigationContext);
                        SubstitutionCollection.Refresh();
                    }
                }
                // Runs whether or not the save succeeded, so the command states match the current
                // dirty flag.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Uses the same condition as CanSubstitutionCancel: a collection with a context that is
        /// dirty.
        /// </summary>
        private bool CanSubstitutionSave()
        {
            return SubstitutionCollection != null && SubstitutionCollection.NavigationContext != null && SubstitutionCollection.NavigationContext.IsDirty;
        }

        private void SubstitutionCancel()
        {
            // The callback receives a nullable bool, and only an explicit true discards the
            // changes; false or null leaves everything as it was.
            this.VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?",
            (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    if (NavigationContext != null)
                        NavigationContext.ClearIsDirty();
                    if (SubstitutionCollection != null)
                    {
                        // Discarding works the same way as a successful save: the dirty flag is
                        // cleared and a reloaded collection replaces the edited one.
                        SubstitutionCollection = new SubstitutionEditableCollectionViewModel(this.NavigationContext);
                        SubstitutionCollection.Refresh();
                    }
                    RaiseCommandChanges();
                }
            }
            );
        }

        private bool CanSubstitutionCancel()
        {
            return SubstitutionCollection != null && SubstitutionCollection.NavigationContext != null && SubstitutionCollection.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Raised whenever the substitution context's dirty state flips, so both commands
        /// re-evaluate.
        /// </summary>
        private void OnSunstitutionNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each child is cleaned up and then nulled, so a repeated call skips it; the cached
        /// commands are dropped so they are rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_complianceTemplateSideList != null)
            {
                _complianceTemplateSideList.Cleanup();
                _complianceTemplateSideList = null;
            }
            if (_complianceTemplateDetail != null)
            {
                _complianceTemplateDetail.Cleanup();
                _complianceTemplateDetail = null;
            }
            if (_substitutionCollection != null)
            {
                _substitutionCollection.Cleanup();
                _substitutionCollection = null;
            }
            _sunstitutionSaveCommand = null;
            _sunstitutionCancelCommand = null;
            base.Cleanup();
        }
    }
}
