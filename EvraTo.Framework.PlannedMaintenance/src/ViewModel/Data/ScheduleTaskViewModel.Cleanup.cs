/*
 * Releases a schedule task view model when it is torn down. Cleanup first unregisters this
 * instance's messenger handlers. It then walks the child lists, lookups and selections: those that
 * are view models get their own Cleanup call, plain collections are only cleared, and each
 * reference is set to null. It then drops delegate and cached-command references and finally hands
 * over to the base class. All of this touches state shared with the rest of the partial class, so
 * any new child collection or messenger registration added elsewhere needs a matching step here.
 */
using System;
using System.Linq;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Module.Constants;
using EvraTo.Framework.Resource.Module.Constants.PlannedMaintenance;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Resource.Module.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region methods

        /// <summary>
        /// Cleans up view model
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering comes first so that messenger callbacks such as SetImage or
            // UpdateStaffDetails can no longer reach this instance while the fields they use are
            // being nulled below.
            UnregisterMessengers();
            if (JobList != null)
            {
                JobList.Cleanup();
                JobList = null;
            }
            if (VibrationList != null)
            {
                VibrationList.Cleanup();
                VibrationList = null;
            }

            if (CBMStandardList != null)
            {

                CBMStandardList = null;

            }

            if (_componentImageSource != null)
            {
                _componentImageSource = null;
            }

            // Progress is released through CleanupProgess rather than being nulled directly here.
            if (Progress != null)
            {
                CleanupProgess();
            }

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            #region Oil Details
            if (_oilParameterList != null)
            {
                _oilParameterList.Cleanup();
                _oilParameterList = null;
            }
            // Each oil source is cleaned up on its own, then the list is emptied and dropped; the
            // Any check only skips the ForEach when the list is already empty.
            if (_oilSourceList!=null)
            {
                if(_oilSourceList.Any()) _oilSourceList.ForEach(source => source.Cleanup());
                _oilSourceList.Clear();
                _oilSourceList = null;
            }
            if(_oilGradeTypeLookup != null)
            {
                _oilGradeTypeLookup.Cleanup();
                _oilGradeTypeLookup = null;
            }
            if (_analyseByCompanyList != null)
            {
                _analyseByCompanyList.Cleanup();
                _analyseByCompanyList = null;
            }
            if (_selectedOilGrade != null)
            {
                _selectedOilGrade.Cleanup();
                _selectedOilGrade = null;
            }
            #endregion

            if (StaffList != null)
            {
                StaffList.Cleanup();
                StaffList = null;
            }
            if (ApproversList != null)
            {
                ApproversList.Cleanup();
                ApproversList = null;
            }

            // These interval lists are cleared but their items get no Cleanup call before the
            // reference is dropped.
            if (CalendarBasedList != null)
            {
                CalendarBasedList.Clear();
                CalendarBasedList = null;
            }
            if (CounterBasedList != null)
            {
                CounterBasedList.Clear();
                CounterBasedList = null;
            }

            if (JobIntervalTypeList != null)
            {
                JobIntervalTypeList.Clear();
                JobIntervalTypeList = null;
            }

            if (_selectedCounter != null)
            {
                _selectedCounter = null;
            }
            if (SelectedJobInterval != null)
            {
                SelectedJobInterval = null;
            }
            // SelectedResponsibility is cleaned up before it is nulled, whereas the counter, job
            // interval and survey-code selections around it are only dropped.
            if (SelectedResponsibility != null)
            {
                SelectedResponsibility.Cleanup();
                SelectedResponsibility = null;
            }
            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }
            // Setting this handler reference to null releases every subscriber that was attached
            // to it.
            if (ExtraInfoValueChanged != null)
            {
                ExtraInfoValueChanged = null;
            }
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
            if (JobSurveyCode != null)
            {
                JobSurveyCode = null;
            }
            if (IntervalTypes != null)
            {
                IntervalTypes.Cleanup();
                IntervalTypes = null;
            }
            if (MappedCertificatesList != null)
            {
                MappedCertificatesList.Cleanup();
                MappedCertificatesList = null;
            }
            if (ThirdPartyList != null)
            {
                ThirdPartyList.Cleanup();
                ThirdPartyList = null;
            }

            // Dropping these delegates releases their subscribers, and nulling the cached command
            // fields discards the command instances held by this view model.
            ValuesChanged = null;
            OnDataLoadComplete = null;
            OnPropertiesChanged = null;
            _addImageCommand = null;
            _editImageCommand = null;
            _addResourceMappingCommand = null;
            _viewComponentCommand = null;
            _navigateRescheduleHistoryCommand = null;
            _addThirdPartyDetailsCommand = null;
            _showThirdPartyListCommand = null;
            _showStaffListCommand = null;
            // The base cleanup runs last, after every member owned by this class has been
            // released.
            base.Cleanup();
        }

        /// <summary>
        /// Unregisters Messenger
        /// </summary>
        private void UnregisterMessengers()
        {
            // MvvmLight removes a registration only when the message type, token and handler all
            // match; the tokens here are PtrId, ID or the literal "RoundsJobChangedToken", so if
            // PtrId or ID has changed since registration the matching call will not remove it.
            Messenger.Default.Unregister<string>(this, PtrId, SetImageLocation);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, PtrId, AddAddtionalParts);
            Messenger.Default.Unregister<List<TaskMappedRanks>>(this, ID, UpdateStaffDetails);
            Messenger.Default.Unregister<ImageSource>(this, PtrId, SetImage);
            Messenger.Default.Unregister<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PtrId, SetEditedStandards);
            Messenger.Default.Unregister<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Unregister<List<CertificateDocumentForMappingResponseViewModel>>(this, ID, AddCertificatesToLink);
            Messenger.Default.Unregister<TaskMappedRanks>(this, ID, AddThirdPartyDetails);
        }

        #endregion
    }
}
