/*
 * Backs an edit screen for a form: it holds the form's name, the ordered list of template
 * arrangements attached to it, and a searchable list of templates not yet attached. Replacing
 * Templates, changing its contents, or an item raising "Edited" all lead to RefreshPreview, which
 * joins every attached template's XAML into one Grid and parses it into a live preview. Changes to
 * the view model's own properties update the preview header, re-query available templates when
 * SearchTerm changes, and re-evaluate both commands. Save writes the form first, then the
 * arrangements whose order or form id changed, then deletes arrangements removed since loading,
 * and finally calls Close.
 */
using Unity.Resolution;
namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase.Forms;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Helpers;

    public partial class EditFormViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Names of every form except the one being edited, filled by GetAllForms; Save rejects a
        /// name found here, and skips that check while this is still null.
        /// </summary>
        private List<string> _allFormNames;
        /// <summary>
        /// Arrangement ids attached to the form at the last load; Save deletes any of them no
        /// longer present in Templates. Only assigned when that load returns at least one
        /// arrangement.
        /// </summary>
        private List<string> _templateArrangementIds;
        private FormLight _form;
        /// <summary>
        /// Supplied through the parameters and invoked by EditFormViewModel_Closed; stays null with
        /// the parameterless constructor.
        /// </summary>
        private Action _closeAction;
        private bool _isFormEditable;
        private string _formPreviewHeader = "Form Preview";
        /// <summary>
        /// Templates not yet attached to this form, wrapped as arrangements whose FormId and
        /// TemplateOrder stay unset until Save writes them.
        /// </summary>
        private SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> _allAvialableTemplates;
        private SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> _templates;
        private string _name;
        private string _searchTerm;
        /// <summary>
        /// Composed XAML markup of the preview; _templateContent holds the Grid parsed from it.
        /// </summary>
        private string _TemplateContents;
        private Grid _templateContent;
        private RelayCommand _addCommand;
        private RelayCommand _saveCommand;
        #endregion // Variables

        #region Publics
        /// <summary>
        /// Set once in the constructor as the inverse of the form's IsActive flag.
        /// </summary>
        public bool IsFormEditable
        {
            get
            {
                return _isFormEditable;
            }

            set
            {
                Set(() => this.IsFormEditable, ref _isFormEditable, value);
            }
        }

        public string FormPreviewHeader
        {
            get
            {
                return _formPreviewHeader;
            }

            set
            {
                Set(() => FormPreviewHeader, ref _formPreviewHeader, value);
            }
        }

        public SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> AllAvailableTemplates
        {
            get
            {
                return _allAvialableTemplates;
            }

            set
            {
                Set(() => this.AllAvailableTemplates, ref _allAvialableTemplates, value);
            }
        }

        /// <summary>
        /// Only load and cleanup replace this collection; each replacement raises "Templates",
        /// which rebuilds the preview.
        /// </summary>
        public SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> Templates
        {
            get
            {
                return _templates;
            }

            private set
            {
                Set(() => this.Templates, ref _templates, value);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                Set(() => this.Name, ref _name, value);
            }
        }

        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }

            set
            {
                Set(() => this.SearchTerm, ref _searchTerm, value);
            }
        }

        public string TemplateContents
        {
            get
            {
                return _TemplateContents;
            }

            set
            {
                Set(() => this.TemplateContents, ref _TemplateContents, value);
            }
        }

        public Grid TemplateContent
        {
            get
            {
                return _templateContent;
            }

            set
            {
                Set(() => this.TemplateContent, ref _templateContent, value);
            }
        }

        /// <summary>
        /// Created on first read; enabled only once the form has a FormId, so templates can be
        /// added only to a form that has already been saved.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        /// <summary>
        /// Created on first read; Cleanup clears the field, so reading it after Cleanup builds a
        /// fresh command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the EditFormViewModel class.
        /// </summary>
        /// <param name="parameters">The Parameters for the View Model</param>
        /// <param name="navigationContext">The Navigation Context</param>
        /// <exception cref="NullReferenceException">
        /// Nothing Expected
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Nothing Expected
        /// </exception>
        public EditFormViewModel(
            EditFormViewModelParameters parameters,
            INavigationContext navigationContext)
            : base("Edit Form", "Edit Form", navigationContext, new ResourceIcon("PurchasingGeometry"))
        {
            // With no parameters a blank FormLight is used so later reads of _form never hit null;
            // Name stays null and the header keeps its default "Form Preview".
            if (parameters != null)
            {
                this._form = parameters.Form;
                this._name = this._form.Name;
                // Fields are set directly, and the PropertyChanged handler is attached only below,
                // so these initial values trigger no preview or command refresh.
                this._formPreviewHeader = this._name + " Preview";

                this._closeAction = parameters.CloseAction;
            }
            else
            {
                this._form = new FormLight();
            }

            // Runs before the handler is attached, so it raises PropertyChanged without
            // re-evaluating any command.
            this.IsFormEditable = !this._form.IsActive;

            this.PropertyChanged += this.EditFormViewModel_PropertyChanged;
            this.Closed += this.EditFormViewModel_Closed;
        }

        /// <summary>
        /// Initializes a new instance of the EditFormViewModel class.
        /// </summary>
        /// <exception cref="NullReferenceException">
        /// Nothing Expected
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Nothing Expected
        /// </exception>
        public EditFormViewModel()
            : base("Edit Form", "Edit Form", new ResourceIcon("PurchasingGeometry"))
        {
            // Design-time branch; in design mode no form is loaded and no handlers are attached.
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion // Constructors

        #region Form Events

        /// <summary>
        /// Runs the caller's close action, if one was supplied, when the view model is closed.
        /// </summary>
        private void EditFormViewModel_Closed(object sender, EventArgs e)
        {
            if (this._closeAction != null)
            {
                this._closeAction();
            }
        }

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the value actually changes, so this
        /// handler runs on real changes only.
        /// </summary>
        private void EditFormViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Also fires when CleanupTemplates sets Templates to null, in which case
                // RefreshPreview just clears the preview.
                case "Templates":
                    this.RefreshPreview();
                    break;
                case "Name":
                    // Example: Name "Intake" gives "Intake Preview"; an empty or whitespace name
                    // falls back to "Form Preview".
                    if (!string.IsNullOrWhiteSpace(this.Name))
                    {
                        this.FormPreviewHeader = this.Name + " Preview";
                    }
                    else
                    {
                        this.FormPreviewHeader = "Form Preview";
                    }
                    break;
                case "SearchTerm":
                    // Fire-and-forget: each change of the search term starts a new query, and
                    // GetAvailableTemplates handles its own exceptions.
                    _ = this.GetAvailableTemplates();
                    break;
            }

            // Runs after every property change, including the FormPreviewHeader and
            // TemplateContents changes made by RefreshPreview itself.
            this.SaveCommand.RaiseCanExecuteChanged();
            this.AddCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Items report "Edited" when their content changes; only that change rebuilds the preview.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Edited":
                    this.RefreshPreview();
                    break;
            }
        }

        private void Templates_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Items dragged in or out of the form follow the same edit notifications as the
            // loaded ones.
            if (e.OldItems != null)
            {
                // Removed items are detached so they stop refreshing the preview; the added items
                // below are attached in the same way as those wired up at load.
                foreach (FormTemplateArrangementLightWrapper item in e.OldItems)
                {
                    item.PropertyChanged -= this.item_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (FormTemplateArrangementLightWrapper item in e.NewItems)
                {
                    item.PropertyChanged += this.item_PropertyChanged;
                }
            }

            // Order and membership both shape the preview and decide CanSave, so both are
            // refreshed after any change.
            this.RefreshPreview();
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Moving a template out of this list only changes whether Save is possible, so the preview
        /// is left alone.
        /// </summary>
        private void AllAvailableTemplates_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Order matters: the attached arrangements must be loaded before the available templates,
        /// because GetAvailableTemplates leaves out templates already in Templates.
        /// </summary>
        private async Task PopulateControls()
        {
            await this.GetAllForms();
            await this.GetAssociatedFormTemplates();
            await this.GetAvailableTemplates();
        }
        #endregion // Form Events

        #region Commands
        /// <summary>
        /// Requires a saved form, because a new template is created under this form's FormId.
        /// </summary>
        private bool CanAdd()
        {
            return this._form != null && !string.IsNullOrWhiteSpace(this._form.FormId);
        }

        private void Add()
        {
            // A blank template is opened in the EditFormTemplateView dialog; its callback reloads
            // every list so the new template can appear among the available ones.
            var template = new FormTemplateLight();

            var parameters = new EditFormTemplateViewModelParameters(async () => { await this.PopulateControls(); }, template, this._form.FormId);
            // Unity matches these override keys to constructor parameter names of the view model
            // it resolves for the dialog.
            var overRides = new ParameterOverrides
            {
                { "parameters", parameters },
                { "navigationContext", this.NavigationContext },
            };

            this.VMService.DialogService.ShowInContext("Common", "EditFormTemplateView", overRides, this.NavigationContext);
        }

        private bool CanSave()
        {
            // At least one attached template and a non-blank name are needed before saving.
            return !string.IsNullOrWhiteSpace(this.Name) && this.Templates != null && this.Templates.Any();
        }

        /// <summary>
        /// Async void command handler; exceptions after the validation steps are caught below and
        /// logged, not rethrown.
        /// </summary>
        private async void Save()
        {
            if (string.IsNullOrWhiteSpace(this.Name))
            {
                this.VMService.DialogService.Alert("A Name is required to create a form.");
                return;
            }

            // List.Contains compares names exactly, so "Intake" and "intake" count as different
            // names.
            if (this._allFormNames != null && this._allFormNames.Contains(this.Name))
            {
                this.VMService.DialogService.Alert($"The chosen Form name {this.Name} already exists, the Form name must be unique.");
                return;
            }

            try
            {
                this._form.Name = this.Name;
                // The form is saved first so that a new form receives the FormId the arrangements
                // need.
                UpdateResponse<FormLight> form = await GeneratedFormsHelper.SaveForm(this._form);
                if (form == null || form.Result == null)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Form save fialed.");
                    return;
                }
                else
                {
                    int recordsSaved = 0;
                    // Counts list positions; each arrangement's TemplateOrder is set to its index
                    // in Templates.
                    byte i = 0;

                    foreach (FormTemplateArrangementLightWrapper item in this.Templates)
                    {
                        // Arrangements already in this form at their current position are skipped.
                        // Example: loaded A0, B1, C2 with D appended: A, B and C are skipped and
                        // only D is saved, as order 3. Moving C to the front instead saves all
                        // three as C0, A1, B2.
                        if (item.TemplateOrder == i && item.FormId == form.Result.FormId)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            item.Entity.FormId = form.Result.FormId;
                            item.Entity.TemplateOrder = i;
                            i++;

                            // Each arrangement is saved one at a time; the first failure alerts
                            // and returns, and arrangements saved before it stay saved.
                            UpdateResponse<FormTemplateArrangementLight> save = await GeneratedFormsHelper.SaveFormTemplateArrangement(item.Entity);
                            if (save != null && save.RecordsAffected != null)
                            {
                                // RecordsAffected is nullable; it is added only after the null
                                // check above.
                                recordsSaved = (int)(recordsSaved + save.RecordsAffected);
                            }
                            else
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Form save fialed.");
                                return;
                            }
                        }
                    }

                    List<string> newArrangement = this.Templates.Select(x => x.TemplateArrangementId).ToList();
                    List<string> markedforDelete = new List<string>();

                    // Any arrangement that was loaded earlier but is no longer in Templates is
                    // collected for deletion, which handles templates dragged out of the form.
                    if (this._templateArrangementIds != null)
                    {
                        foreach (string item in this._templateArrangementIds)
                        {
                            if (!newArrangement.Contains(item))
                            {
                                markedforDelete.Add(item);
                            }
                        }
                    }

                    if (markedforDelete.Any())
                    {
                        foreach (string item in markedforDelete)
                        {
                            UpdateResponse<bool> result = await GeneratedFormsHelper.DeleteFormArrangement(item);

                            // A null response or a false result stops the deletes; later ids in
                            // the list are not attempted.
                            if (result == null || !result.Result)
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Form save fialed.");
                                return;
                            }
                        }
                    }

                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Form saved successfully.");
                    // Close ends this view model's session, and the Closed handler then runs the
                    // caller's close action.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors go to the log only; no alert is shown, and the view stays open.
                this.VMService.LoggerService.Error("An error occurred saving the form information:\r\n", ex.Message, ex);
            }
        }
        #endregion // Commands


        #region Private Methods

        /// <summary>
        /// The current form is excluded from the list so saving it under its own name is not
        /// treated as a duplicate. Failures are ignored and leave _allFormNames as it was.
        /// </summary>
        private async Task GetAllForms()
        {
            try
            {
                List<FormLight> allForms = await GeneratedFormsHelper.GetAllForms();
                if (allForms != null)
                {
                    if (this._form != null && !string.IsNullOrWhiteSpace(this._form.FormId))
                    {
                        allForms = allForms.Where(x => x.FormId != this._form.FormId).ToList();
                    }

                    // Sorting has no effect on the Contains check in Save.
                    this._allFormNames = allForms.OrderBy(x => x.Name).Select(x => x.Name).ToList();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The old list is cleared first, so AllAvailableTemplates is null while the query runs; if
        /// the query returns nothing it stays null.
        /// </summary>
        private async Task GetAvailableTemplates()
        {
            try
            {
                CleanupAllAvailableTemplates();

                // A blank search term lists every template; otherwise templates are searched by
                // name.
                List<FormTemplateLight> templates = string.IsNullOrWhiteSpace(this.SearchTerm) ? await GeneratedFormsHelper.GetAllFormTemplates() : await GeneratedFormsHelper.GetFormTemplatesByName(this.SearchTerm);
                if (templates != null && templates.Any())
                {
                    List<FormTemplateArrangementLight> templateArrangements = new List<FormTemplateArrangementLight>();

                    List<string> existingTemplateIds = new List<string>();

                    if (this.Templates != null && this.Templates.Any())
                    {
                        existingTemplateIds = this.Templates.Select(x => x.TemplateId).ToList();
                    }

                    foreach (FormTemplateLight item in templates)
                    {
                        // Templates already attached (matched by TemplateId) are left out, so the
                        // same template cannot be offered twice.
                        if (existingTemplateIds.Contains(item.FormTemplateId))
                        {
                            continue;
                        }

                        // Only the template's id, XAML and name are copied; the arrangement has no
                        // form or order until Save sets them.
                        FormTemplateArrangementLight arrangement = new FormTemplateArrangementLight
                        {
                            TemplateId = item.FormTemplateId,
                            TemplateTemplateXaml = item.TemplateXaml,
                            TemplateName = item.Name
                        };

                        templateArrangements.Add(arrangement);
                    }

                    this.AllAvailableTemplates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>(templateArrangements.Select(x => new FormTemplateArrangementLightWrapper(x, this.NavigationContext)).ToList());
                    this.AllAvailableTemplates.CollectionChanged += this.AllAvailableTemplates_CollectionChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads this form's arrangements; a form without a FormId gets an empty collection so
        /// items can still be dragged in.
        /// </summary>
        private async Task GetAssociatedFormTemplates()
        {
            try
            {
                if (this._form != null && this._form.FormId != null)
                {
                    // Clearing first raises "Templates" with null, which blanks the preview until
                    // the new list is assigned.
                    this.CleanupTemplates();

                    List<FormTemplateArrangementLight> templates = await GeneratedFormsHelper.GetFormTemplateArrangementByFormId(this._form.FormId);
                    if (templates != null && templates.Any())
                    {
                        // Snapshot of the loaded ids; Save compares it against Templates to decide
                        // what to delete.
                        this._templateArrangementIds = templates.Select(x => x.TemplateArrangementId).ToList();
                        // Assigning Templates raises "Templates", which builds the preview from
                        // the loaded order; item handlers are attached right after.
                        this.Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>(templates.Select(x => new FormTemplateArrangementLightWrapper(x, this.NavigationContext)).ToList());
                        this.Templates.CollectionChanged += this.Templates_CollectionChanged;

                        foreach (FormTemplateArrangementLightWrapper item in this.Templates)
                        {
                            item.PropertyChanged += this.item_PropertyChanged;
                        }
                    }
                    else
                    {
                        // Even an empty collection gets the change handler so templates dropped
                        // into it update the preview and Save.
                        this.Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>();
                        this.Templates.CollectionChanged += this.Templates_CollectionChanged;
                    }
                }
                else
                {
                    this.Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>();
                    this.Templates.CollectionChanged += this.Templates_CollectionChanged;
                }
            }
            catch
            {
            }
        }

        private void CleanupTemplates()
        {
            if (this.Templates != null)
            {
                // The handler is detached before the collection's own Cleanup runs and the
                // property is set to null.
                this.Templates.CollectionChanged -= this.Templates_CollectionChanged;
                this.Templates.Cleanup();
                this.Templates = null;
            }
        }

        private void CleanupAllAvailableTemplates()
        {
            if (this.AllAvailableTemplates != null)
            {
                this.AllAvailableTemplates.CollectionChanged -= this.AllAvailableTemplates_CollectionChanged;
                this.AllAvailableTemplates.Cleanup();
                this.AllAvailableTemplates = null;
            }
        }
        #endregion // Private Methods
        #region Public Methods

        public void RefreshPreview()
        {
            // Both are cleared first, so an empty list or a failed parse leaves no preview.
            this.TemplateContents = null;
            this.TemplateContent = null;

            if (this.Templates == null || !this.Templates.Any())
            {
                return;
            }

            try
            {
                StringBuilder builder = new StringBuilder();
                // The root Grid declares the WPF, XAML, Telerik and local control namespaces, so
                // template fragments that use those prefixes can be parsed inside it.
                builder.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                builder.AppendLine("<StackPanel>");
                // Order in Templates is the top-to-bottom order in the preview's StackPanel.
                foreach (FormTemplateArrangementLightWrapper m in this.Templates)
                {
                    builder.AppendLine(m.TemplateTemplateXaml);
                }

                builder.AppendLine("</StackPanel>");
                builder.AppendLine("</Grid>");

                this.TemplateContents = builder.ToString();

                if (!string.IsNullOrWhiteSpace(this.TemplateContents))
                {
                    // A parse error is caught below, leaving TemplateContents set and
                    // TemplateContent null.
                    this.TemplateContent = XamlReader.Parse(this.TemplateContents) as Grid;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Item handlers are detached first, since CleanupTemplates removes only the collection
        /// handler.
        /// </summary>
        public override void Cleanup()
        {
            this._saveCommand = null;

            if (this.Templates != null)
            {
                foreach (FormTemplateArrangementLightWrapper item in this.Templates)
                {
                    item.PropertyChanged -= this.item_PropertyChanged;
                }
            }

            this.CleanupTemplates();
            this.CleanupAllAvailableTemplates();

            base.Cleanup();
        }
        #endregion // Public Methods


        /// <summary>
        /// Replacing the form raises "Form", which only re-evaluates the commands; Name, the
        /// preview header and IsFormEditable are not reloaded from the new form.
        /// </summary>
        public FormLight Form
        {
            get { return _form; }
            set
            {
                _form = value;
                RaisePropertyChanged(() => Form);
            }
        }
    }
}
