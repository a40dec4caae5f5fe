/*
 * Drives the dialog that adds or edits an appraisal form together with its list of scales. Refresh
 * reads an optional bool as the edit flag, builds a fresh scale collection and colour lookups, and
 * in add mode creates the form view model and subscribes to its change and save events. The save
 * command is enabled only while the navigation context is dirty. Saving a default form first asks
 * the crew service whether a default already exists; other forms are validated, and the kept
 * scales are written into the form entity before the form's own Save is called. A successful save
 * records the form id, broadcasts it through the messenger and closes the dialog, while closing
 * without a save clears dirty flags and sends a closed notice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class AddAppraisalFormNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Result of the most recent default-form check. It is read right after the await, so a
        /// cancelled check leaves the previous value in place and validation still goes on with it.
        /// </summary>
        private bool _isDefaultExists;
        /// <summary>
        /// Set only after a successful save. While it is blank, OnClosed treats the close as a
        /// cancel, clears dirty state and announces the close.
        /// </summary>
        private string _formId;

        private AppraisalFormMaintainerViewModel _formDetails;

        private bool? _inEditMode;

        private List<Lookup> _scaleColorList;

        private AddAppraisalFormCollectionViewModel _scaleList;

        private RelayCommand _saveCommand;
        #endregion Fields

        #region Properties
        public AppraisalFormMaintainerViewModel FormDetails
        {
            get { return _formDetails; }
            set { Set(() => FormDetails, ref _formDetails, value); }
        }

        public bool? InEditMode
        {
            get { return _inEditMode; }
            set { Set(() => InEditMode, ref _inEditMode, value); }
        }
        public List<Lookup> ScaleColorList
        {
            get { return _scaleColorList; }
            set { Set(() => ScaleColorList, ref _scaleColorList, value); }
        }

        public AddAppraisalFormCollectionViewModel ScaleList
        {
            get { return _scaleList; }
            set { Set(() => ScaleList, ref _scaleList, value); }
        }
        public RelayCommand SaveCommand
        {
            // Created on first access. CanSave is queried again whenever RaiseCommandChanges runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion Properties

        #region Constructor
        public AddAppraisalFormNavigationViewModel()
            : base("Add Form", "Add Form")
        {
            if (IsInDesignMode)
            {
                GetDesignTimeData();
            }

            Closed += OnClosed;
        }

        #endregion Constructor

        #region Protected Methods
        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a bool gives null, which every check below treats as add
            // mode through GetValueOrDefault.
            InEditMode = parameter as bool?;

            // The collection receives RaiseCommandChanges as a callback, so edits to the scales
            // re-evaluate the save command.
            ScaleList = new AddAppraisalFormCollectionViewModel(NavigationContext, RaiseCommandChanges);

            ScaleColorList = new List<Lookup>();
            // Builds one lookup per ScaleColor value in enum order, labelled through
            // EnumsHelper.GetKeyValue.
            foreach (ScaleColor scaleColor in Enum.GetValues(typeof(ScaleColor)))
            {
                Lookup lookup = new Lookup()
                {
                    Description = EnumsHelper.GetKeyValue(scaleColor),
                };
                ScaleColorList.Add(lookup);
            }

            Title = InEditMode.GetValueOrDefault() ? "Edit Form" : "Add Form";

            // Only add mode creates FormDetails and hooks its events here; in edit mode this
            // method leaves FormDetails as it was.
            if (!InEditMode.GetValueOrDefault())
            {
                FormDetails = new AppraisalFormMaintainerViewModel(NavigationContext);
                FormDetails.PropertyChanged += OnPropertyChanged;
                FormDetails.SaveExecuted += ScaleDetailsSaveExecuted;
            }
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async Task CheckDefaultFormExistsAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _isDefaultExists = await VMService.DataService.VesselOnboardCrewService.CheckDefaultAppraisalFormExist(FormDetails.AfmId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Validate runs even when a default form already exists, so its own alerts can appear
            // alongside the default-form alert.
            bool validAll = Validate() && _isDefaultExists == false;

            if (_isDefaultExists)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Default appraisal form already exists.");
            }

            if (validAll)
            {
                if (ScaleList != null && ScaleList.Any() && FormDetails.Entity != null)
                {
                    FormDetails.Entity.AppraisalScaleFactor = new List<AppraisalScaleFactor>();
                    // Keeps every scale not marked deleted, plus deleted ones that carry a
                    // non-blank AslId. For example, rows {live, deleted with AslId, deleted
                    // without AslId} yield the first two entities.
                    FormDetails.Entity.AppraisalScaleFactor.AddRange(ScaleList.Where(x => !x.IsDeleted.GetValueOrDefault() || x.IsDeleted.GetValueOrDefault() && !String.IsNullOrWhiteSpace(x.AslId)).Select(y => y.Entity));
                    // Not awaited. SaveAsync raises and lowers the busy indicator itself.
                    Task t = SaveAsync();
                }
            }
        }
        #endregion Protected Methods

        #region Private Methods
        private void OnClosed(object sender, EventArgs e)
        {
            // A non-blank _formId means ScaleDetailsSaveExecuted ran, so the close follows a save
            // and nothing is reset or announced.
            if (String.IsNullOrWhiteSpace(_formId))
            {
                FormDetails?.ClearIsDirty();

                if (ScaleList != null)
                {
                    // Clears dirty flags on each scale, the selected scale and the collection, as
                    // well as on the form above.
                    ScaleList.ToList().ForEach(obj => obj.ClearIsDirty());

                    if (ScaleList.SelectedItem != null)
                    {
                        ScaleList.SelectedItem.ClearIsDirty();
                    }
                    ScaleList.ClearIsDirty();
                }

                // Broadcasts a null payload under the ClosedAppraisalSystem token to any
                // registered listener.
                Messenger.Default.Send<object>(null, "ClosedAppraisalSystem");
            }
        }



        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Save is enabled only while the shared navigation context reports unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        public override bool Validate()
        {
            bool validAll = FormDetails != null && FormDetails.Validate();

            // All returns true on an empty list, so having zero scales fails the same way as
            // having only deleted scales.
            if (ScaleList != null && ScaleList.All(obj => obj.IsDeleted.GetValueOrDefault()))
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Atleast one scale is mandatory.");
                validAll = false;
            }
            // base.Validate runs after the local checks, so the scale alert is shown even when the
            // base validation fails.
            return base.Validate() && validAll;

        }


        private void Save()
        {
            // A default form goes through the asynchronous existence check, which does its own
            // validation and saving. Every other form is validated and saved directly here.
            if (FormDetails != null && FormDetails.IsDefault.GetValueOrDefault())
            {
                // Fire-and-forget. The current cancellation token lets the service call be
                // cancelled.
                Task t = CheckDefaultFormExistsAsync(GetCurrentCancellationToken());
            }
            else
            {
                if (Validate())
                {
                    // Nothing is saved when the scale list is empty or the form has no entity,
                    // even if validation passed.
                    if (ScaleList != null && ScaleList.Any() && FormDetails.Entity != null)
                    {
                        FormDetails.Entity.AppraisalScaleFactor = new List<AppraisalScaleFactor>();
                        FormDetails.Entity.AppraisalScaleFactor.AddRange(ScaleList.Where(x => !x.IsDeleted.GetValueOrDefault() || x.IsDeleted.GetValueOrDefault() && !String.IsNullOrWhiteSpace(x.AslId)).Select(y => y.Entity));
                        Task t = SaveAsync();
                    }
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();

            // The busy count raised above is lowered only after the form's Save completes.
            await FormDetails.Save();


            RemoveIsBusy();
        }

        private void ScaleDetailsSaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            // Data is the success flag. A failed save leaves the dialog open and _formId
            // unchanged.
            if (FormDetails != null && eventOccurred.Data)
            {
                _formId = FormDetails.AfmId;
                // Sends the saved form id, then a true flag, under two messenger tokens before
                // closing.
                Messenger.Default.Send<string>(_formId, "GetAppraisal");
                Messenger.Default.Send<bool>(true, "GetAppraisalToken");
                CloseAfterSave();
            }
        }

        private void GetDesignTimeData()
        {
            ScaleColorList = new List<Lookup>();
            foreach (ScaleColor scaleColor in Enum.GetValues(typeof(ScaleColor)))
            {
                Lookup lookup = new Lookup()
                {
                    Description = EnumsHelper.GetDescription(scaleColor),
                };
                ScaleColorList.Add(lookup);
            }

            // Runs from the constructor before any Refresh, so InEditMode is still null and the
            // title becomes Add Form.
            Title = InEditMode.HasValue && InEditMode.Value ? "Edit Form" : "Add Form";

            // Five sample scales with values 0 through 4 fill the designer.
            AddAppraisalFormCollectionViewModel collectionViewModel = new AddAppraisalFormCollectionViewModel(NavigationContext);
            collectionViewModel.Add(new AppraisalScaleFactorViewModel(new AppraisalScaleFactor(), NavigationContext)
            {
                Description = "Unsatisfactory",
                Value = 0
            });
            collectionViewModel.Add(new AppraisalScaleFactorViewModel(new AppraisalScaleFactor(), NavigationContext)
            {
                Description = "Insufficient",
                Value = 1
            });
            collectionViewModel.Add(new AppraisalScaleFactorViewModel(new AppraisalScaleFactor(), NavigationContext)
            {
                Description = "Qualified",
                Value = 2
            });
            collectionViewModel.Add(new AppraisalScaleFactorViewModel(new AppraisalScaleFactor(), NavigationContext)
            {
                Description = "Proficient",
                Value = 3
            });
            collectionViewModel.Add(new AppraisalScaleFactorViewModel(new AppraisalScaleFactor(), NavigationContext)
            {
                Description = "Excellent",
                Value = 4
            });

            ScaleList = collectionViewModel;
        }
        #endregion Private Methods

        #region Public Methods
        public override void Cleanup()
        {
            // Detaches every handler this class attached, cleans up both child view models and
            // drops the references before base cleanup.
            Closed -= OnClosed;
            _saveCommand = null;
            if (FormDetails != null)
            {
                FormDetails.PropertyChanged -= OnPropertyChanged;
                FormDetails.SaveExecuted -= ScaleDetailsSaveExecuted;
                FormDetails.Cleanup();
                FormDetails = null;
            }

            if (ScaleColorList != null)
            {
                ScaleColorList.Clear();
                ScaleColorList = null;
            }
            if (ScaleList != null)
            {
                ScaleList.Cleanup();
                ScaleList = null;
            }
            base.Cleanup();
        }
        #endregion Public Methods
    }

}
