/*
 * A navigation screen for editing the scale entries of one appraisal form, whose id arrives as the
 * refresh parameter. Refresh builds the scale collection for that form and a colour lookup list
 * from the ScaleColor enum. The Save command is enabled only while the navigation context is
 * dirty. Saving checks that at least one scale is not deleted and that every scale validates, then
 * stamps the form id onto each scale and sends the filtered entities to the crew service. On
 * success it broadcasts the form id and closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class EditAppraisalScaleNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables 
        string _formId;
        List<Lookup> _scaleColorList;
        AddAppraisalFormCollectionViewModel _scaleList;
        RelayCommand _saveCommand;
        #endregion

        #region Properties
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
        #endregion

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Cleanup clears the field, so a later access builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Commands

        #region Constructor
        public EditAppraisalScaleNavigationViewModel() : base("Edit Appraisal Scale", "Edit Appraisal Scale", null)
        {
            // Only in the designer, a design context is hooked so the view has data to show.
            if (IsInDesignMode)
                HookContext(NavigationContext.DesignContext());
        }
        #endregion

        #region Overrides
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string gives a null form id, which the collection receives
            // and Save later stamps onto every scale.
            _formId = parameter as string;
            ScaleColorList = new List<Lookup>();
            // The collection is handed RaiseCommandChanges as a callback.
            ScaleList = new AddAppraisalFormCollectionViewModel(NavigationContext, RaiseCommandChanges, _formId);
            ScaleList.Refresh();
            // Adds one lookup per ScaleColor value, in enum order, filling only Description.
            foreach(ScaleColor value in Enum.GetValues(typeof(ScaleColor)))
            {
                Lookup lookup = new Lookup() { Description = EnumsHelper.GetKeyValue(value) };
                ScaleColorList.Add(lookup);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Commands
        private bool CanSave()
        {   return ((NavigationContext != null) && NavigationContext.IsDirty);
        }

        private void Save()
        {
            // A null IsDeleted counts as not deleted. If every scale is deleted, for example three
            // rows all with IsDeleted true, Any finds nothing and the error is shown.
            if (ScaleList != null && !ScaleList.Any(obj => !obj.IsDeleted.GetValueOrDefault()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one scale is mandatory.");
            }
            else if (ScaleList != null && ScaleList.All(x => x.Validate()))
            {
                // All stops at the first scale that fails Validate, so later scales are not
                // validated on that pass. The form id is copied onto every scale, deleted ones
                // included, before the request.
                ScaleList.ToList().ForEach(x => x.AfmId = _formId);
                // Not awaited; Save returns at once and SaveAsync reports its own errors.
                SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            UpdateResponse<bool> result = null;

            // Any earlier token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();


            try
            {
                // Rows with a non-blank AslId are sent whether deleted or not. A row with a blank
                // AslId is sent only if it is not deleted, so a new row deleted before saving is
                // dropped.
                result = await VMService.DataService.VesselOnboardCrewService.UpdateAppraisalScaleFactor(ScaleList.Where(obj => 
                    !string.IsNullOrWhiteSpace(obj.AslId) ||
                    (string.IsNullOrWhiteSpace(obj.AslId) && !obj.IsDeleted.GetValueOrDefault()))
                    .Select(x => x.Entity).ToList(), token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation ends quietly with no alert; the finally block still clears the busy
                // state.
                return;
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result or a failed operation shows nothing and leaves the screen open.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Scale details updated successfully.");
                // The form id is broadcast under the "GetOrSaveAutoAppraisal" token.
                Messenger.Default.Send<string>(_formId, "GetOrSaveAutoAppraisal");
                CloseAfterSave();
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            _saveCommand = null;
            // The scale collection is cleaned up and released before the base cleanup runs.
            if (ScaleList != null)
            {
                ScaleList.Cleanup();
                ScaleList = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
