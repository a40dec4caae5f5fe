/*
 * Loads one form template by id, lets the user edit its XAML markup, renders a live preview of
 * that markup and saves the markup and per-column control settings back through the forms helper.
 * RefreshAsync must run first: it resets the list of new controls, stores the id, fetches the
 * template (copying its XAML into TemplateContents without marking the view dirty) and fills the
 * control lookup list that BuildColumn reads. PreviewCommand builds the Layout rows from the
 * template's stored controls, then RefreshPreview parses the markup into a Grid and gives each
 * grid-table control data rows built from its stored contents. SaveCommand parses the markup as a
 * check, copies layout values into the template's controls, appends newly created controls and
 * sends the template to the helper.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    #region Using Directives

    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
    using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
    using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
    using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Helpers;

    #endregion

    /// <summary>
    /// Prints a form template and creates the view controls to enter data
    /// </summary>
    public class FormTemplatePreviewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Controls created by SaveColumnControl that have no id yet; recreated on every
        /// RefreshAsync and appended to Template.FormTemplateControls during Save, where a Contains
        /// check skips entries already in that list.
        /// </summary>
        private List<FormTemplateControl> _addedControls;
        /// <summary>
        /// Navigation parameter of the last RefreshAsync; null when the parameter is not a string,
        /// which keeps CanSave false.
        /// </summary>
        private string _formTemplateId;
        private FormTemplate _template;
        private SpecialisedObservableCollection<FormLayout> _layout;
        /// <summary>
        /// Backing field written directly by GetTemplate, so loading a template bypasses the
        /// setter's dirty marking and command refresh.
        /// </summary>
        private string _templateContents;
        private List<TemplateLookup> _availableControls;
        private Grid _templateContent;
        private RelayCommand _previewCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>
        /// The template.
        /// </value>
        public FormTemplate Template
        {
            get { return _template; }
            private set { Set(() => Template, ref _template, value); }
        }

        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>
        /// The layout.
        /// </value>
        public SpecialisedObservableCollection<FormLayout> Layout
        {
            get { return _layout; }
            set { Set(() => Layout, ref _layout, value); }
        }

        /// <summary>
        /// Gets or sets the template contents.
        /// </summary>
        /// <value>
        /// The template contents.
        /// </value>
        public string TemplateContents
        {
            get { return _templateContents; }
            set
            {
                // Set returns true only when the value actually changes, so the view is marked
                // dirty and both commands re-check their CanExecute only on real edits; both
                // CanPreview and CanSave depend on this text.
                if (Set(() => TemplateContents, ref _templateContents, value))
                {
                    AddIsDirty();

                    // The property getter creates the preview command if needed, while the save
                    // command is only notified when it has already been created.
                    PreviewCommand?.RaiseCanExecuteChanged();
                    _saveCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the available controls.
        /// </summary>
        /// <value>
        /// The available controls.
        /// </value>
        public List<TemplateLookup> AvailableControls
        {
            get { return _availableControls; }
            set { Set(() => AvailableControls, ref _availableControls, value); }
        }

        /// <summary>
        /// Gets or sets the content of the template.
        /// </summary>
        /// <value>
        /// The content of the template.
        /// </value>
        public Grid TemplateContent
        {
            get { return _templateContent; }
            set { Set(() => TemplateContent, ref _templateContent, value); }
        }

        /// <summary>
        /// Gets the preview command.
        /// </summary>
        /// <value>
        /// The preview command.
        /// </value>
        public RelayCommand PreviewCommand => _previewCommand ?? (_previewCommand = new RelayCommand(PreviewFormTemplate, CanPreview));

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave));

        /// <summary>
        /// Initializes the ViewModel using a 'Parameter' property value (if existing)
        /// </summary>
        /// <param name="parameter">Parameter Value</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Reset before loading so controls queued for a previously shown template are not
            // appended to this one on save.
            _addedControls = new List<FormTemplateControl>();
            _formTemplateId = parameter as string;
            await GetTemplate();
            // Runs after the template is fetched and before any preview; BuildColumn looks up
            // control types in AvailableControls, so it must be filled first.
            PopulateAvailableControls();
        }

        private void PreviewFormTemplate()
        {
            // Besides CanPreview's text check, previewing also needs a loaded template with a
            // non-blank id; otherwise the command does nothing.
            if (Template != null && !String.IsNullOrWhiteSpace(Template.FormTemplateId))
            {
                BuildPage();
                RefreshPreview();
            }
        }

        private bool CanPreview()
        {
            return !String.IsNullOrWhiteSpace(TemplateContents);
        }

        private async Task GetTemplate()
        {
            try
            {
                // If the fetch throws, Template keeps the value it already held and the null check
                // below decides whether the contents are loaded.
                Template = await GeneratedFormsHelper.GetFormTemplate(_formTemplateId);
            }
            catch
            { }

            if (Template != null)
            {
                // Writes the field and raises the change by hand, so the loaded markup appears in
                // the view without marking it dirty or re-evaluating the commands.
                _templateContents = Template.TemplateXaml;
                RaisePropertyChanged(() => TemplateContents);
            }
        }

        /// <summary>
        /// Generate the Layout memory based upon the contents of the FormTemplateControl object
        /// </summary>
        private void BuildPage()
        {
            if (Template != null && Template.FormTemplateControls != null)
            {
                // Layout is replaced on each preview, rebuilt only from the template's stored
                // controls.
                Layout = new SpecialisedObservableCollection<FormLayout>();
                // The loop body runs for i = 0 alone, so one FormLayout row is created and only
                // controls with RowIndex 0 are placed.
                for (var i = 0; i < 1; i++)
                {
                    var currentLayout = new FormLayout(RefreshPreview, NavigationContext)
                    {
                        RowIndex = i
                    };

                    // ColumnIndex 0 to 3 maps to Column1 to Column4; other indexes are not placed,
                    // and when two controls share a column the later one in the list wins.
                    var controlsInRow = Template.FormTemplateControls.Where(x => x.RowIndex == i).ToList();
                    foreach (var control in controlsInRow)
                    {
                        if (control.ColumnIndex == 0)
                            currentLayout.Column1 = BuildColumn(control);
                        if (control.ColumnIndex == 1)
                            currentLayout.Column2 = BuildColumn(control);
                        if (control.ColumnIndex == 2)
                            currentLayout.Column3 = BuildColumn(control);
                        if (control.ColumnIndex == 3)
                            currentLayout.Column4 = BuildColumn(control);
                    }

                    Layout.Add(currentLayout);
                }
            }
        }

        private void PopulateAvailableControls()
        {
            // Each entry pairs a display name, a markup snippet whose {0} placeholder takes the
            // control name, and the ControlType used to match stored controls; in the grid snippet
            // {{ and }} give literal braces for the StaticResource markup extension when the text
            // is run through composite formatting, and {1} to {4} take column, row, span and
            // row-insert values.
            var allAvailableControls = new List<TemplateLookup>
            {
                new TemplateLookup
                {
                    Description = "Checkbox",
                    MarkupElements = new List<string> { "<CheckBox Name='{0}'/>" },
                    ControlType = ControlType.CheckBox
                },
                new TemplateLookup
                {
                    Description = "Date Picker",
                    MarkupElements = new List<string> { "<telerik:RadDateTimePicker x:Name='{0}' InputMode='DatePicker'/>" },
                    ControlType = ControlType.DateTimePicker
                },
                new TemplateLookup
                {
                    Description = "Dropdown",
                    MarkupElements = new List<string> { "<telerik:RadComboBox x:Name='{0}'>" },
                    ControlType = ControlType.Dropdown
                },
                new TemplateLookup
                {
                    Description = "Grid Table",
                    MarkupElements = new List<string> { "<controls:VGridView x:Name='{0}' Grid.Column='{1}' Grid.Row='{2}' Grid.ColumnSpan='{3}' Margin='{{StaticResource MarginSmallLTRB}}' IsReadOnly='False' AutoGenerateColumns='False'  CanUserInsertRows='{4}' CanUserDeleteRows='True' NewRowPosition='Bottom'>" },
                    ControlType = ControlType.VGridView
                },
                new TemplateLookup
                {
                    Description = "Radio Button",
                    MarkupElements = new List<string> { "<RadioButton Name='{0}'>" },
                    ControlType = ControlType.RadioButton
                },
                new TemplateLookup
                {
                    Description = "Textbox",
                    MarkupElements = new List<string> { "<TextBox x:Name='{0}'/>" },
                    ControlType = ControlType.TextBox
                }
            };

            // A new list replaces the previous one on each refresh.
            AvailableControls = allAvailableControls;
        }

        private FormLayoutColumn BuildColumn(FormTemplateControl control)
        {
            // A stored control's Name holds the ControlType name written by SaveColumnControl; for
            // example "VGridView" parses to that type, while a name that doesn't parse falls back
            // to TextBox.
            if (!Enum.TryParse(control.Name, out ControlType controlType))
                controlType = ControlType.TextBox;

            // SelectedControlColumn becomes the lookup entry with the parsed type, or null if none
            // matches; AvailableControls must already be filled by RefreshAsync for the lookup to
            // run.
            var columnLayout = new FormLayoutColumn(RefreshPreview, NavigationContext)
            {
                ControlId = control.FormTemplateControlId,
                SelectedControlColumn = AvailableControls.Where(x => x.ControlType == controlType).FirstOrDefault(),
                ColumnLabel = control.Label,
                ColumnSpan = control.ColumnSpan,
                IsRequired = control.IsRequired
            };

            // Contents are sorted by RowIndex then ItemIndex; LINQ orders a null RowIndex before
            // any value, so header entries (RowIndex null) come before data rows, e.g. null/0,
            // null/1, then 0/0, 0/1.
            if (control.FormTemplateControlsContents != null && control.FormTemplateControlsContents.Any())
            {
                columnLayout.GridColumns = new SpecialisedObservableCollection<FormTemplateControlsContent>(control.FormTemplateControlsContents.OrderBy(x => x.RowIndex).ThenBy(x => x.ItemIndex));
            }
            return columnLayout;
        }

        /// <summary>
        /// Redraws the TemplatePreview content using the Template Xaml and adding in the Control content
        /// </summary>
        public void RefreshPreview()
        {
            // Nothing is drawn until BuildPage has created Layout.
            if (Layout == null)
                return;

            try
            {
                // Blank text keeps the previous TemplateContent; if the markup's root element is
                // not a Grid, the as cast sets TemplateContent to null.
                if (!String.IsNullOrWhiteSpace(TemplateContents))
                    TemplateContent = XamlReader.Parse(TemplateContents) as Grid;

                // Any exception while parsing or while filling a grid stops the remaining columns
                // and is logged below instead of propagating to the caller.
                foreach (var layoutRow in Layout)
                {
                    BuildGridContentPreview(layoutRow.Column1);
                    BuildGridContentPreview(layoutRow.Column2);
                    BuildGridContentPreview(layoutRow.Column3);
                    BuildGridContentPreview(layoutRow.Column4);
                }
            }
            catch (XamlParseException xe)
            {
                // Parse errors are caught ahead of the general handler so invalid markup gets its
                // own log message.
                VMService.LoggerService.Error("The template contents are not valid Xaml markup and cannot be rendered:\r\n", xe.Message, xe);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred generating the Template preview:\r\n", ex.Message, ex);
            }
        }

        private void BuildGridContentPreview(FormLayoutColumn column)
        {
            // Only columns whose selected control is a grid table get data; other control types
            // are left as the markup defines them.
            if (Template != null && column.SelectedControlColumn != null && column.SelectedControlColumn.ControlType == ControlType.VGridView)
            {
                // Two candidate element names are built: template name followed by column name,
                // and the reverse, each with spaces and any character outside letters, digits and
                // underscore removed. For template "Site Check" and column "Tools-1" this gives
                // "SiteCheckTools1" and "Tools1SiteCheck".
                var gridName = column.ColumnName.Insert(0, Template.Name).Replace(" ", "");
                var gridNameAlt = (column.ColumnName + Template.Name).Replace(" ", "");
                gridName = Regex.Replace(gridName, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                gridNameAlt = Regex.Replace(gridNameAlt, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                // FindName searches the parsed Grid's name scope, so the markup must declare the
                // grid with one of these two names.
                var columnControlInstance = TemplateContent.FindName(gridName);
                var columnControlInstanceAlt = TemplateContent.FindName(gridNameAlt);
                if (columnControlInstance is RadGridView || columnControlInstanceAlt is RadGridView)
                {
                    // A RadGridView found under the first name is preferred over one found under
                    // the second.
                    if ((columnControlInstance ?? columnControlInstanceAlt) is RadGridView grid)
                    {
                        grid.GridLinesVisibility = GridLinesVisibility.None;
                        grid.NewRowPosition = GridViewNewRowPosition.Bottom;

                        var dynamicControlColumns = new List<GridViewDataColumn>();
                        // Each data column in the markup is paired with the header entry (RowIndex
                        // null) whose ItemIndex equals the column's DisplayIndex.
                        foreach (var column1 in grid.Columns)
                        {
                            if (column1 is GridViewDataColumn columnStyle)
                            {
                                var gridContentColumn = column.GridColumns.FirstOrDefault(y => y.ItemIndex == columnStyle.DisplayIndex &&
                                                                                               !y.RowIndex.HasValue);
                                // When no header entry exists and some entry carries a control id,
                                // a read-only header with that id is added so a later save keeps
                                // it; a column at DisplayIndex 2 gets the name "Header_2".
                                if (gridContentColumn == null && column.GridColumns.Any(x => !String.IsNullOrWhiteSpace(x.FormTemplateControlId)))
                                {
                                    column.GridColumns.Add(new FormTemplateControlsContent
                                    {
                                        FormTemplateControlId = column.GridColumns.FirstOrDefault(y => !String.IsNullOrWhiteSpace(y.FormTemplateControlId)).FormTemplateControlId,
                                        IsReadOnly = true,
                                        ItemIndex = columnStyle.DisplayIndex,
                                        RowIndex = null,
                                        Label = "",
                                        Name = $"Header_{columnStyle.DisplayIndex}"
                                    });
                                }
                                // Every data column gets the borderless header style if the
                                // resource is found, is made read-only and is collected for the
                                // dynamic row type.
                                columnStyle.HeaderCellStyle = grid.FindResource("HeaderCellStyleWithoutBorders") as Style;
                                columnStyle.IsReadOnly = true;
                                dynamicControlColumns.Add(columnStyle);
                            }
                        }

                        // Data entries (RowIndex set) become FormData items whose field name comes
                        // from the header entry with the same ItemIndex; for example header
                        // {ItemIndex 1, Name "Qty"} and data {ItemIndex 1, RowIndex 0, Label "5"}
                        // yield FieldName "Qty", FieldValue "5", RowIndex 0.
                        var controlColumnsObject = column.GridColumns
                            .Where(x => x.RowIndex.HasValue)
                            .OrderBy(x => x.ItemIndex)
                            .ThenBy(x => x.RowIndex)
                            .Select(x => new FormData
                            {
                                FieldName = column.GridColumns
                                    .Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue)
                                    .Select(y => y.Name)
                                    .FirstOrDefault(),
                                FieldValue = x.Label,
                                RowIndex = x.RowIndex
                            }).ToList();
                        // The helper builds the grid's items from the collected columns and field
                        // values.
                        grid.ItemsSource = DynamicTypeBuilderHelper.CreateNewObject(dynamicControlColumns, controlColumnsObject);
                    }
                }
            }
        }

        private bool CanSave()
        {
            // Saving needs markup text, a form template id from navigation and a loaded template.
            return !String.IsNullOrWhiteSpace(TemplateContents) && !String.IsNullOrWhiteSpace(_formTemplateId) && Template != null;
        }

        private async Task Save()
        {
            try
            {
                // Perform some basic integrity checks on the template before saving
                XamlReader.Parse(TemplateContents);

                // Parsing happens before any change to Template, so markup that fails to parse
                // leaves the template's XAML and controls as they were.
                Template.TemplateXaml = TemplateContents;

                // The counter becomes each layout row's RowIndex; only Column1 of each row is
                // passed, with column index 0.
                var i = 0;
                foreach (var layoutRow in Layout ?? Enumerable.Empty<FormLayout>())
                {
                    SaveColumnControl(layoutRow.Column1, i, 0);
                    i++;
                }

                // Controls with no id, queued by SaveColumnControl, are appended here so the
                // helper receives them with the rest of the template.
                foreach (var addedControl in _addedControls)
                {
                    if (!Template.FormTemplateControls.Contains(addedControl))
                        Template.FormTemplateControls.Add(addedControl);
                }

                var result = await GeneratedFormsHelper.SaveFormTemplate(Template);

                // Success needs both a returned result and a non-null Result value; only then is
                // the view closed.
                if (result != null && result.Result != null)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Template saved successfully.");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Fail, "Template save fialed.");
                }
            }
            catch (XamlParseException xe)
            {
                VMService.LoggerService.Error("The entered template contents are not valid Xaml markup and cannot be saved:\r\n", xe.Message, xe);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred saving the Template:\r\n", ex.Message, ex);
            }
        }

        private void SaveColumnControl(FormLayoutColumn column, int rowIndex, int columnIndex)
        {
            // Columns that are disabled or have no selected control type are not written to the
            // template.
            if (column != null && column.IsColumnEnabled && column.SelectedControlColumn != null)
            {
                //Add values to the existing control - if the control can't be found, then a new one will be created
                var controlInstance = _template.FormTemplateControls?.Where(x => x.FormTemplateControlId == column.ControlId).FirstOrDefault();
                // When no stored control has the column's ControlId, a new control with an empty
                // id is created; the id check at the end then queues it in _addedControls.
                if(controlInstance == null)
                   controlInstance = new FormTemplateControl();
                // The enum name stored here is what BuildColumn parses back into a ControlType
                // when the template is next previewed.
                controlInstance.Name = column.SelectedControlColumn.ControlType.ToString();
                controlInstance.Label = column.ColumnLabel;
                controlInstance.ColumnIndex = columnIndex;
                controlInstance.ColumnSpan = column.ColumnSpan;
                controlInstance.RowIndex = rowIndex;
                controlInstance.Isdeleted = column.IsDeleted;
                controlInstance.IsRequired = column.IsRequired;

                if (column.GridColumns != null)
                {
                    // The contents list is created on demand so new grid entries can be appended
                    // to it.
                    if (controlInstance.FormTemplateControlsContents == null) controlInstance.FormTemplateControlsContents = new List<FormTemplateControlsContent>();
                    foreach (var gridColumn in column.GridColumns)
                    {
                        // Existing contents are matched by content id; entries without an id never
                        // match, so the layout's own object is used and treated as new.
                        var contentInstance = controlInstance.FormTemplateControlsContents?.Where(x => gridColumn.FormTemplateControlsContentId != null && x.FormTemplateControlsContentId == gridColumn.FormTemplateControlsContentId).FirstOrDefault();
                        if(contentInstance == null)
                            contentInstance = gridColumn;
                        
                        // The deleted flag follows the whole column, not the individual grid
                        // entry.
                        contentInstance.Isdeleted = column.IsDeleted;
                        contentInstance.IsReadOnly = gridColumn.IsReadOnly;
                        contentInstance.RowIndex = gridColumn.RowIndex;
                        contentInstance.ItemIndex = gridColumn.ItemIndex;
                        contentInstance.Label = gridColumn.Label;
                        contentInstance.Name = gridColumn.Name;

                        // Only entries without a content id are appended; matched entries were
                        // already updated in place above.
                        if (string.IsNullOrEmpty(contentInstance.FormTemplateControlsContentId))
                            controlInstance.FormTemplateControlsContents.Add(contentInstance);
                    }
                }
                // A control without an id is new to the server and is queued for Save to append to
                // Template.FormTemplateControls.
                if(string.IsNullOrEmpty(controlInstance.FormTemplateControlId)) 
                    _addedControls.Add(controlInstance);
            }
           
        }

        /// <summary>
        /// Releases the template, the rendered grid and the commands, cleans up and drops the
        /// layout, and empties the lookup list before the base cleanup; a later access to either
        /// command property creates a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_template != null)
            {
                _template = null;
            }

            if(_layout != null)
            {
                _layout.Cleanup();
                _layout = null;
            }

            if (_availableControls != null)
            {
                _availableControls.Clear();
                _availableControls = null;
            }

            if (_templateContent != null)
            {
                _templateContent = null;
            }

            if (_previewCommand != null)
            {
                _previewCommand = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
    }
}
