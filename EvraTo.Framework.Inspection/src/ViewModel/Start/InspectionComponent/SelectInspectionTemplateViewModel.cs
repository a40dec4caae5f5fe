/*
 * Loads the inspection templates offered by the vessel service, lets the user pick one and
 * broadcasts the pick through the MVVM Light messenger. RefreshAsync first stores the parent id
 * from an InspectionNavigationParameter and then fetches the list, so the id is in place before
 * any selection can be sent. Changing SelectedTemplate re-evaluates the select command, which is
 * enabled only while a template is selected. Executing it sends the selected template's Entity
 * with the parent id as the message token and then closes the screen. Cleanup releases the wrapped
 * collection and the selection.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class SelectInspectionTemplateViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used as the messenger token, so only recipients registered with this same token receive
        /// the chosen template.
        /// </summary>
        private string _parentId;

        #region Specialised ObservableCollection
        private SpecialisedObservableCollection<InspectionTemplateResponseViewModel> _inspectionTemplates;
        public SpecialisedObservableCollection<InspectionTemplateResponseViewModel> InspectionTemplates
        {
            get
            {
                return _inspectionTemplates;
            }
            set
            {
                Set(() => InspectionTemplates, ref _inspectionTemplates, value);
            }
        }
        #endregion


        #region Properties
        private InspectionTemplateResponseViewModel _selectedTemplate;
        public InspectionTemplateResponseViewModel SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                if (Set(() => SelectedTemplate, ref _selectedTemplate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Commands

        private RelayCommand _selectTemplateCommand;
        public RelayCommand SelectTemplateCommand
        {
            get
            {
                return _selectTemplateCommand ??
                    (_selectTemplateCommand = new RelayCommand(SelectTemplate, CanSelectTemplate));
            }
        }

        #endregion

        #region Constructor
        public SelectInspectionTemplateViewModel() : base("Select Template", "Select Template", null)
        {
            if (IsInDesignMode) { }
        }
        #endregion
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type keeps the previous _parentId, and the templates are loaded
            // regardless.
            if (parameter is InspectionNavigationParameter navigationParameter)
            {
                _parentId = navigationParameter.ParentId;
            }
            await GetInspectionTemplates();
        }

        public override void RaiseCommandChanges()
        {
            // Uses the backing field so that raising changes before the command is first read does
            // not create it; once it exists, bound controls re-query CanSelectTemplate.
            _selectTemplateCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #region Api Calls

        private async Task GetInspectionTemplates()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            System.Collections.Generic.List<InspectionTemplateResponse> templates = null;
            try
            {
                templates = await VMService.DataService.VesselServiceCoreAPI.GetAvailableInspectionTemplates(
                                                                                                                cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call succeeds, is cancelled or throws, keeping the busy count
                // balanced; a cancellation is swallowed above and leaves templates null.
                RemoveIsBusy();
            }

            // A null result, for example after cancellation, and an empty list both end in a new
            // empty collection, so the bound list is not left null after a completed or cancelled
            // fetch.
            if (templates != null && templates.Any())
            {
                // Each response is wrapped in its own view model that shares this screen's
                // NavigationContext.
                InspectionTemplates = new SpecialisedObservableCollection<InspectionTemplateResponseViewModel>(NavigationContext, templates
                                                                                                                                      .Select(x => new InspectionTemplateResponseViewModel(x,
                                                                                                                                                                                           NavigationContext)));
            }
            else
            {
                InspectionTemplates = new SpecialisedObservableCollection<InspectionTemplateResponseViewModel>(NavigationContext);
            }
        }

        #endregion

        #region Utility Methods
        private bool CanSelectTemplate()
        {
            return SelectedTemplate != null;
        }
        private void SelectTemplate()
        {
            // Checked again because Execute can be invoked directly without a prior CanExecute
            // query.
            if (SelectedTemplate != null)
            {
                Messenger.Default.Send(SelectedTemplate.Entity, _parentId);
                Close();
            }
        }
        #endregion
        #region CleanUp
        public override void Cleanup()
        {
            // The collection and the selected template each get Cleanup before their references
            // are dropped; the command is only nulled, so the getter would build a new one if it
            // were read again.
            if (_inspectionTemplates != null)
            {
                _inspectionTemplates.Cleanup();
                _inspectionTemplates = null;
            }
            if (_selectedTemplate != null)
            {
                _selectedTemplate.Cleanup();
                _selectedTemplate = null;
            }
            _selectTemplateCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
