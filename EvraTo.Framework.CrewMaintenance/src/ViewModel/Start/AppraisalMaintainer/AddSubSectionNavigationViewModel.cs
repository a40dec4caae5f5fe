/*
 * Prepares a sub-section for adding or editing, and publishes the result to whoever listens for
 * it. Refresh reads a parameter dictionary, clones the incoming sub-section and builds its scale
 * rows, either from the item's existing detail list or from the scale columns passed in. It then
 * builds a second, separate set of scale rows in ScaleDetailsList for the view to edit. Add copies
 * those edits back onto SubSection.ScaleList by matching ScaleName, validates everything and sends
 * SubSection through the default messenger under the token "AddEditSubSection" before closing.
 * Refresh must therefore run before Add, and Cleanup detaches every handler that Refresh attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Unity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Entity;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.ComponentModel;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using Messaging = GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class AddSubSectionNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Three states, read from the "IsEditMode" parameter: true means edit, false means add,
        /// and null means the key was absent or was not a bool, in which case Add neither validates
        /// nor sends anything.
        /// </summary>
        private bool? _isEditMode;
        /// <summary>
        /// Bindable copy of the edit flag; Refresh sets it only when _isEditMode is true.
        /// </summary>
        private bool _isInEditMode;
        private string _formName;
        private string _version;
        private string _scale;
        /// <summary>
        /// A clone made by GetClone rather than the caller's instance, so edits made here touch a
        /// new view model wrapping the same Entity.
        /// </summary>
        private AppraisalItemQuestionsResponseViewModel _subSection;
        private List<Lookup> _sectionList;
        /// <summary>
        /// Editable copies of SubSection.ScaleList; Add writes them back only on a matching
        /// ScaleName.
        /// </summary>
        private SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel> _scaleDetailsList;

        private RelayCommand _addCommand;

        #endregion

        #region Properties
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode,
                    ref _isInEditMode, value);
            }
        }

        public string FormName
        {
            get
            {
                return _formName;
            }
            set
            {
                Set(() => FormName,
                    ref _formName, value);
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                Set(() => Version,
                    ref _version, value);
            }
        }
        public string Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                Set(() => Scale,
                    ref _scale, value);
            }
        }

        public AppraisalItemQuestionsResponseViewModel SubSection
        {
            get
            {
                return _subSection;
            }
            set
            {
                Set(() => SubSection,
                    ref _subSection, value);
            }
        }

        /// <summary>
        /// Section List
        /// </summary>
        public List<Lookup> SectionList
        {
            get
            {
                return _sectionList;
            }
            set
            {
                Set(() => SectionList,
                    ref _sectionList, value);
            }
        }

        /// <summary>
        /// Refresh switches this to "Save" in edit mode and does not set it back in add mode.
        /// </summary>
        private string _buttonLabel = "Add";
        public string ButtonLabel
        {
            get
            {
                return _buttonLabel;
            }
            set
            {
                Set(() => ButtonLabel,
                    ref _buttonLabel, value);
            }
        }

        public SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel> ScaleDetailsList
        {
            get
            {
                return _scaleDetailsList;
            }
            set
            {
                Set(() => ScaleDetailsList,
                    ref _scaleDetailsList, value);
            }
        }
        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily; its enabled state comes from CanAdd and is re-evaluated whenever
                // RaiseCommandChanges runs.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }
        

        #endregion

        #region Constructor
        /// <summary>
        /// The base receives empty strings and null; a real context is expected to arrive later,
        /// before Refresh runs.
        /// </summary>
        public AddSubSectionNavigationViewModel(): base(string.Empty, string.Empty, null)
        {

            // The designer gets a design context and sample data so the view can render without
            // navigation parameters.
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                GetDesignTimeData();
            }
        }
        #endregion
        #region Context

        /// <summary>
        /// Reads every value from a Dictionary&lt;string, object&gt;; any other parameter type
        /// leaves p null, so SubSection and _isEditMode keep whatever they held before.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> p = parameter as Dictionary<string, object>;
            List<Lookup> sectionList = null;
            List<ScaleGenericColumn> scaleList = null;
            AppraisalItemQuestionsResponseViewModel subSection = null;

            if (p != null)
            {
                
                // A key that is present but holds the wrong type yields null through the as cast,
                // the same as a missing key.
                sectionList = p.ContainsKey("Section") ? p["Section"] as List<Lookup> : null;
                scaleList = p.ContainsKey("ScaleList") ? p["ScaleList"] as List<ScaleGenericColumn> : null;
                // A missing "SubSection" key gives a new empty item (add mode), but a present key
                // holding a non-matching type gives null, which GetClone also turns into a new
                // empty item.
                subSection = p.ContainsKey("SubSection") ? p["SubSection"] as AppraisalItemQuestionsResponseViewModel : new AppraisalItemQuestionsResponseViewModel(NavigationContext);
                FormName = p.ContainsKey("FormName") ? p["FormName"] as string : null;
                Version = p.ContainsKey("Version") ? p["Version"] as string : null;
                Scale = p.ContainsKey("Scale") ? p["Scale"] as string : null;
                // A bool boxed in the dictionary unboxes to bool? here; any other type gives null.
                _isEditMode = p.ContainsKey("IsEditMode") ? p["IsEditMode"] as bool? : null;
                // Working on a clone means the caller's object is not touched until the result is
                // sent back by message.
                SubSection = GetClone(subSection);
            }

            //Note: Lookup is passed containing list of sections from parent form
            if (sectionList != null && sectionList.Any())
            {
                // Copied into a new list so later changes to SectionList do not alter the caller's
                // list; an empty or missing list leaves SectionList unchanged.
                SectionList = new List<Lookup>(sectionList);                
            }

            // The comparison with true sends both false and null into the add branch below.
            if (_isEditMode == true)
            {
                Description = Title = "Edit Sub-Section";
                ButtonLabel = "Save";
                IsInEditMode = true;
            }
            else
            {
                Description = Title = "Add Sub-Section";
            }

            // Not reached when no dictionary was passed on the first call, because SubSection is
            // then still null.
            if (SubSection != null)
            {
                // Any property change on the sub-section re-evaluates AddCommand, whose CanExecute
                // depends on the context's dirty state.
                SubSection.PropertyChanged += SubSection_PropertyChanged;
                // Marks the current values as the baseline, so the context is only dirty after a
                // later change.
                SubSection.SetStartMarkDirty();

                // Scale rows are built only when scale columns were passed in; otherwise
                // SubSection.ScaleList and ScaleDetailsList are left as they are.
                if (scaleList != null && scaleList.Any())
                {
                    // An item that already has saved details keeps its own rows, and only their
                    // display name and colour are refreshed from the scale columns.
                    if (SubSection.AppraisalItemDetailList != null && SubSection.AppraisalItemDetailList.Any())
                    {
                        // Each saved detail is wrapped in a new view model; detail rows that match
                        // no scale column keep their saved name and colour.
                        SubSection.ScaleList = new List<AppraisalItemDetailsResponseViewModel>(SubSection.AppraisalItemDetailList.Select(x => new AppraisalItemDetailsResponseViewModel(x, this.NavigationContext, false)));


                        foreach (var scale in scaleList)
                        {
                            // Rows with a blank AslId never match; when several rows share an
                            // AslId, only the first one is updated, because each lookup uses
                            // FirstOrDefault.
                            if (SubSection.ScaleList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AslId) && x.AslId.Equals(scale.Identifier)) != null)
                            {
                                SubSection.ScaleList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AslId) && x.AslId.Equals(scale.Identifier)).ScaleName = scale.Header;
                                SubSection.ScaleList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.AslId) && x.AslId.Equals(scale.Identifier)).ScaleColor = scale.ScaleColor;
                            }
                        }                        
                    }
                    else
                    {
                        // A new item with no saved details gets one row per scale column, in the
                        // column order.
                        SubSection.ScaleList = new List<AppraisalItemDetailsResponseViewModel>();

                        foreach(var scale in scaleList)
                        {
                            // The description comes from the sub-section's Columns entry whose
                            // Identifier matches the scale; it is null when Columns is null, when
                            // nothing matches, or when the value is not a string.
                            SubSection.ScaleList.Add(new AppraisalItemDetailsResponseViewModel(NavigationContext, false)
                            {
                                AslId = scale.Identifier,
                                ScaleName = scale.Header,
                                ScaleColor = scale.ScaleColor,
                                ScaleDescription = SubSection.Columns != null
                                && SubSection.Columns.FirstOrDefault(x => x.Identifier == scale.Identifier) != null
                                ? SubSection.Columns.FirstOrDefault(x => x.Identifier == scale.Identifier).Value as string : null,
                                IsTrainingRequired = scale.IsTrainingRequired
                            });
                        }
                    }

                    // Baselines each row after it is hooked, so loading values does not count as
                    // an edit.
                    if (SubSection.ScaleList != null && SubSection.ScaleList.Any())
                    {
                         SubSection.ScaleList.ForEach(
                            x =>
                            {
                                x.PropertyChanged += Scale_PropertyChanged;
                                x.SetStartMarkDirty();
                            });
                    }
                    
                    // ScaleDetailsList is rebuilt as detached copies with the same field values,
                    // so the view edits the copies while SubSection.ScaleList keeps its state
                    // until Add.
                    if (SubSection.ScaleList != null && SubSection.ScaleList.Any())
                    {
                        ScaleDetailsList = new SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel>(NavigationContext);
                        foreach (var scale in this.SubSection.ScaleList)
                        {
                            this.ScaleDetailsList.Add(new AppraisalItemDetailsResponseViewModel(NavigationContext, false)
                            {
                                AslId = scale.AslId,
                                ScaleName = scale.ScaleName,
                                ScaleDescription = scale.ScaleDescription,
                                IsTrainingRequired = scale.IsTrainingRequired,
                                ScaleColor = scale.ScaleColor
                            });
                        }

                        if (ScaleDetailsList.Any())
                        {
                            // Pre-selects the first scale so the detail area has a row to show.
                            this.ScaleDetailsList.SelectedItem = ScaleDetailsList.FirstOrDefault();


                            // Edits in the copies must also re-evaluate AddCommand, so these rows
                            // get the same handler and baseline.
                            ScaleDetailsList.ForEach(
                                x =>
                                {
                                    x.PropertyChanged += Scale_PropertyChanged;
                                    x.SetStartMarkDirty();
                                });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates this view's own command before the base class raises its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Shared by both SubSection.ScaleList and ScaleDetailsList rows; the sender is not used.
        /// </summary>
        private void Scale_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get clone method
        /// </summary>
        /// <param name="subSection"></param>
        /// <returns></returns>
        private AppraisalItemQuestionsResponseViewModel GetClone(AppraisalItemQuestionsResponseViewModel subSection)
        {
            // The clone shares the original's Entity but not its ScaleList; Refresh rebuilds that
            // list from AppraisalItemDetailList or the scale columns.
            if (subSection != null)
                return new AppraisalItemQuestionsResponseViewModel(subSection.Entity, this.NavigationContext, false)
                {
                    ParentLevel = subSection.ParentLevel,
                    ParentSectionId = subSection.ParentSectionId,
                    Columns = subSection.Columns
                };
            else
                return new AppraisalItemQuestionsResponseViewModel(this.NavigationContext);
        }
        /// <summary>
        /// Same effect as Scale_PropertyChanged, but attached to the sub-section itself.
        /// </summary>
        private void SubSection_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only once something tracked by the navigation context has changed since the
        /// baselines set in Refresh.
        /// </summary>
        private bool CanAdd()
        {
            return (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        /// <summary>
        /// Copies the edits back, then validates and publishes, and closes the view only when
        /// validation passes.
        /// </summary>
        private void Add()
        {
            bool isValid = true;
            // Every row is compared with every copy by ScaleName; if two copies share a name, the
            // later one wins, and a row whose name matches no copy keeps its old values.
            if (SubSection != null && SubSection.ScaleList != null && SubSection.ScaleList.Any() && ScaleDetailsList != null && ScaleDetailsList.Any())
            {
                foreach (var scaleItem in SubSection.ScaleList)
                {                  
                    foreach (var detailsItem in ScaleDetailsList)
                    {                 
                        if (scaleItem.ScaleName == detailsItem.ScaleName)
                        {
                            scaleItem.ScaleDescription = detailsItem.ScaleDescription;
                            scaleItem.IsTrainingRequired = detailsItem.IsTrainingRequired;
                            scaleItem.ScaleColor = detailsItem.ScaleColor;
                        }
                    }
                }
            }

            // With a null edit flag, the copy-back above still runs, but nothing is validated,
            // sent or closed.
            if (_isEditMode != null)
            {
                isValid = SubSection.Validate();
 
                if (SubSection.ScaleList != null && SubSection.ScaleList.Any())
                {
                    SubSection.ScaleList.ForEach(
                        x =>
                        {
                            // Validate is called before the && so every row is validated even
                            // after an earlier row fails; for example, with rows [valid, invalid,
                            // valid] all three run and isValid ends false.
                            isValid = x.Validate() && isValid;
                        });
                }

                if (isValid)
                {
                    // Tells the receiver whether to replace an existing sub-section or add a new
                    // one.
                    this.SubSection.IsEditMode = (bool)_isEditMode;
                    // Listeners registered for AddEditSubSection receive the cloned sub-section
                    // itself, including its ScaleList with the copied-back values.
                    Messaging.Messenger.Default.Send(SubSection, "AddEditSubSection");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Sample values for the designer only; the sample sub-section's ParentLevel is taken from
        /// the single sample section.
        /// </summary>
        private void GetDesignTimeData()
        {
            FormName = "Appraisal Form 001";
            Version = "Version 1.2";
            Scale = "0-6";
            SectionList = new List<Lookup>()
                {
                    new Lookup() { Description = "Company Focus", Identifier = "1" }
                };
            SubSection = new AppraisalItemQuestionsResponseViewModel(
                    new AppraisalItemQuestionsResponse()
                    {
                        Title = "Commitment to Company Values",
                        Description = "Understanding engagement in, and contribution to the company values and development of business.",
                    }, this.NavigationContext) {  ParentLevel = SectionList.FirstOrDefault().Identifier};

            

            SubSection.ScaleList = new List<AppraisalItemDetailsResponseViewModel>() { 
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Unsatisfactory", ScaleDescription="Unsatisfactory description" },
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Insufficient", ScaleDescription="Insufficient description" },
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Qualified", ScaleDescription="Qualified description" },
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Proficient", ScaleDescription="Proficient description" },
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Excellent", ScaleDescription="Excellent description" },
                new AppraisalItemDetailsResponseViewModel(new AppraisalItemDetailsResponse(), this.NavigationContext){ ScaleName = "Outstanding", ScaleDescription="Outstanding description" },
            };
        }


        /// <summary>
        /// Detaches handlers before cleaning up each row, so a cleaned-up row cannot trigger
        /// RaiseCommandChanges on this view.
        /// </summary>
        public override void Cleanup()
        {
            if (SectionList != null)
            {
                SectionList.Clear();
                SectionList = null;
            }
            if (SubSection != null)
            {
                SubSection.PropertyChanged -= SubSection_PropertyChanged;

                if (SubSection.ScaleList != null && SubSection.ScaleList.Any())
                {
                    SubSection.ScaleList.ForEach(
                        x =>
                        {
                            x.PropertyChanged -= Scale_PropertyChanged;
                            x.Cleanup();
                        });
                }
                SubSection.Cleanup();
                SubSection = null;
            }

            // Works on the backing field and then nulls it directly, which raises no property
            // change for ScaleDetailsList.
            if (_scaleDetailsList != null)
            {
                this.ScaleDetailsList.ForEach(
                    x =>
                    {
                        x.PropertyChanged -= Scale_PropertyChanged;
                        x.Cleanup();
                    });
                this._scaleDetailsList.Cleanup();
                _scaleDetailsList = null;
            }

            if (_addCommand != null)
            {
                _addCommand = null;
            }

            // Base cleanup runs last, after all local rows and handlers have been released.
            base.Cleanup();
        }
        #endregion
    }
}
