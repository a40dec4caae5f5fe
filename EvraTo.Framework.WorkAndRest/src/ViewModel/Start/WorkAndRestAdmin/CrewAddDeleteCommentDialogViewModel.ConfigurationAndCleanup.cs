/*
 * Reads the vessel's ManageCrew setting into a flag and tears down the dialog's collections,
 * selections and commands when the view model is released. GetConfigurationDetails is asynchronous
 * and wraps its service call in the busy indicator, and Cleanup nulls every field it touches
 * before handing off to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewAddDeleteCommentDialogViewModel : BaseNavigationViewModel
    {
        #region Methods
        /// <summary>
        /// Sets _workAndRestApplicableForAll from the ManageCrew attribute's bit value. A cancelled
        /// call, a null or empty response, a missing attribute or a null bit all leave it false.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Reset first so a value from an earlier lookup never survives a cancelled or empty
            // one.
            _workAndRestApplicableForAll = false;
            List<VesselSpecificAttribute> response = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ManageCrew);

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                {
                    VesselId = _vesselId,
                    AttributeType = request,

                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                if (response != null && response.Any())
                {
                    // Attributes are matched by comparing VlkIdLookupCode with
                    // EnumsHelper.GetKeyValue of ManageCrew. For example, a matching attribute
                    // with ValueBit true sets the flag, while a null or false ValueBit keeps it
                    // false.
                    if (response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ManageCrew)))
                    {
                        var manageCrew = response.Where(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ManageCrew)).FirstOrDefault();
                        _workAndRestApplicableForAll = (manageCrew != null && manageCrew.ValueBit.HasValue) ? manageCrew.ValueBit.Value : false;
                    }

                }
            }
        }
        #endregion Methods
        #region Override Methods
        /// <summary>
        /// Requeries SaveCommand and ClearCommentCommand so bound controls re-evaluate whether they
        /// can run. Null commands are skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommentCommand != null)
            {
                ClearCommentCommand.RaiseCanExecuteChanged();
            }
        }
        public override void Cleanup()
        {
            // Collections are cleaned and released only when they hold items, so an empty
            // collection keeps its reference.
            if (_monthlyComments != null && _monthlyComments.Any())
            {
                _monthlyComments.Cleanup();
                _monthlyComments = null;
            }
            if (_commentHistoryList != null && _commentHistoryList.Any())
            {
                _commentHistoryList.Cleanup();
                _commentHistoryList = null;
            }
            // These two fields are only set to null, with no Cleanup call.
            if (_crewWorkAndRestDetails != null)
            {
                _crewWorkAndRestDetails = null;
            }
            if (_selectedCell != null)
            {
                _selectedCell.Cleanup();
                _selectedCell = null;
            }
            if (_selectedcell != null)
            {
                _selectedcell = null;
            }
            if (_selectedDay != null)
            {
                _selectedDay.Cleanup();
                _selectedDay = null;
            }
            // Command fields are dropped last, and then the base class finishes its own teardown.
            _selectedItemChangedCommand = null;
            _deleteNoteCommand = null;
            _saveCommand = null;
            _clearCommentCommand = null;
            base.Cleanup();
        }
        #endregion Override Methods
    }
}
