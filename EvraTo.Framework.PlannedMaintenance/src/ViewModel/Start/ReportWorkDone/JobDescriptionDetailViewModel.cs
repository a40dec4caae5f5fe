/*
 * Holds the job description texts shown for a reported work order: vessel guidelines fetched from
 * a service by job id, and an office job description built from the entity. Refresh does this work
 * only on its first call with a non-null entity. Each text is turned into HTML with
 * GetJobDescriptionInHtmlFormat unless it is blank or already starts with "<!DOCTYPE html". The
 * constructor registers with the default Messenger for string messages sent with the token
 * "VesselGuidelines", so another screen can send updated guidelines back; Cleanup removes that
 * registration. Both navigation commands are enabled only while IsEdit is false.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class JobDescriptionDetailViewModel : BaseDetailsViewModel<ReportWorkOrder>
    {
        #region Private Properties  :

        private bool _isPlannedWorkOrder;
        private string _vesselGuidelines;
        private string _officeJobDescription;
        /// <summary>
        /// When true, both navigation commands report that they cannot execute.
        /// </summary>
        private bool _isEdit = false;
        private RelayCommand _updateOfficeJobDescriptionCommand;
        private RelayCommand _vesselGuidelinesCommand;
        #endregion


        #region Public Properties  :
        public bool IsPlannedWorkOrder
        {
            get
            {
                return _isPlannedWorkOrder;
            }
            set { Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value); }
        }
        public string VesselGuidelines
        {
            get
            {
                return _vesselGuidelines;
            }
            set { Set(() => VesselGuidelines, ref _vesselGuidelines, value); }
        }
        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        public RelayCommand UpdateOfficeJobDescriptionCommand
        {
            get
            {
                return _updateOfficeJobDescriptionCommand ?? (_updateOfficeJobDescriptionCommand = new RelayCommand(NavigateUpdateOfficeJobDescription, CanNavigateUpdateOfficeJobDescription));
            }
        }

        public RelayCommand VesselGuidelinesCommand
        {
            get
            {
                return _vesselGuidelinesCommand ?? (_vesselGuidelinesCommand = new RelayCommand(NavigateVesselGuidelines, CanNavigateVesselGuidelines));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Ensures the entity texts are built once; cleared after the first Refresh call even when
        /// that call had no entity.
        /// </summary>
        bool _isInitialLoad = true;
        public JobDescriptionDetailViewModel(INavigationContext navigationContext, bool isDetailVisible,bool isEdit) : base(navigationContext)
        {
            // Only string messages sent with the token "VesselGuidelines" reach
            // SetVesselGuidelines; Cleanup must unregister with the same token and handler.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, nameof(VesselGuidelines), SetVesselGuidelines);
            IsVisible = isDetailVisible;
            IsEdit = isEdit;
        }

        /// <summary>
        /// Parameterless constructor for the designer; the long sample texts are written to the
        /// backing fields directly.
        /// </summary>
        public JobDescriptionDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                VesselGuidelines = "Test";
                IsVisible = true;
                IsPlannedWorkOrder = true;
                _officeJobDescription = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

               _vesselGuidelines = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _vesselGuidelines += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _vesselGuidelines += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
            }
        }
        /// <summary>
        /// Left empty, so nothing is cleared between loads.
        /// </summary>
        protected override void Reset()
        {
        }

        protected async override Task Refresh(ReportWorkOrder entity, CancellationToken token)
        {
            // Later refreshes skip this block, so text sent back through the Messenger is not
            // overwritten by a reload.
            if (entity != null && _isInitialLoad)
            {
                 // The guidelines are fetched and converted before the office text is composed.
                 await GetVesselJobDescription(entity.PjbId, token);

                // The guideline text comes first, followed by a <br/> break; a null
                // JobGuidelineText yields just "<br/>", because string concatenation treats null
                // as empty.
                OfficeJobDescription = entity.JobGuidelineText + "<br/>";                
                // Plain text is converted to HTML; a full HTML document or a blank value is
                // appended as it is, and a null adds nothing.
                if (!string.IsNullOrWhiteSpace(entity.JobDescription) && !entity.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += entity.JobDescription.GetJobDescriptionInHtmlFormat();
                }
                else
                {
                    OfficeJobDescription += entity.JobDescription;
                }

            }
            // Set outside the entity check, so a first call with a null entity also ends the
            // initial load.
            _isInitialLoad = false;
        }
        #endregion
       
        #region Navigation    
        #region NavigateVesselGuidelines :
        private bool CanNavigateVesselGuidelines()
        {
            return !IsEdit;
        }

        private void NavigateVesselGuidelines()
        {
            // Passes the current text; an edited version can return through the registered
            // Messenger handler.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselGuidelines(NavigationContext, VesselGuidelines);
        }
        #endregion

        //Sets VesselGuidelines
        #region SetVesselGuidelines :
        private void SetVesselGuidelines(string vesselGuidelines)
        {
            // Runs on the Messenger's call when a matching string message arrives, replacing the
            // shown guidelines.
            VesselGuidelines = vesselGuidelines;
        }
        #endregion

        #region NavigateUpdateOfficeJobDescription :
        private void NavigateUpdateOfficeJobDescription()
        {
            //To Navigate
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateJobDescription(NavigationContext, OfficeJobDescription, "Office");
        }
        #endregion

        #endregion
        
        #region GetVesselJobDescription :
        private async Task GetVesselJobDescription(string jobId, CancellationToken cancelToken)
        {
            try
            {
                // A blank job id skips the service call and keeps the current VesselGuidelines.
                if (!string.IsNullOrWhiteSpace(jobId))
                {
                    VesselGuidelines = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(jobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Runs even when the fetch was skipped or cancelled, so existing plain text is still
            // converted; text that is already a full HTML document is left alone.
            if (!string.IsNullOrWhiteSpace(VesselGuidelines) && !VesselGuidelines.StartsWith("<!DOCTYPE html"))
            {
                VesselGuidelines = VesselGuidelines.GetJobDescriptionInHtmlFormat();
            }
        }
        #endregion

        #region AfterSave
        private bool CanNavigateUpdateOfficeJobDescription()
        {
            // Same rule as the guidelines command: editing the office text is allowed only outside
            // edit mode.
            return !IsEdit;
        }
        #endregion

        //Cleanup Method :
        #region Cleanup :
        public override void Cleanup()
        {
            // Must match the token and handler used at registration, or the Messenger keeps
            // delivering messages to this instance.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, nameof(VesselGuidelines), SetVesselGuidelines);

            if (_updateOfficeJobDescriptionCommand != null)
            {
                // Clearing the field lets the getter build a new command if this instance is used
                // again.
                _updateOfficeJobDescriptionCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
