/*
 * Loads incident types from the HazOcc service and exposes them as ReportTypes for selection. The
 * constructor starts Refresh at once, and because Refresh is async void, IncidentTypes is filled
 * some time after construction returns. Select and back commands forward to the callbacks from the
 * constructor, and Cleanup clears those callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.CreateReport
{
    [Obsolete]
    public class SelectIncidentTypeViewModel : BaseViewModel
    {
        private Action _backAction;
        private Action<ReportTypes> _selectAction;
        private List<ReportTypes> _incidentTypes;
        private RelayCommand _backCommand;
        private RelayCommand<ReportTypes> _selectTypeCommand;

        public List<ReportTypes> IncidentTypes
        {
            get { return _incidentTypes; }
            set { Set(() => IncidentTypes, ref _incidentTypes, value); }
        }

        public RelayCommand BackCommand
        {
            get
            {
                return _backCommand
                    ?? (_backCommand = new RelayCommand(_backAction));
            }
        }

        public RelayCommand<ReportTypes> SelectTypeCommand
        {
            get
            {
                return _selectTypeCommand
                    ?? (_selectTypeCommand = new RelayCommand<ReportTypes>(_selectAction));
            }
        }

        /// <summary>
        /// selectAction receives the chosen ReportTypes and closeAction handles back.
        /// </summary>
        public SelectIncidentTypeViewModel(INavigationContext context, Action<ReportTypes> selectAction, Action closeAction) : base(context)
        {
            _backAction = closeAction;
            _selectAction = selectAction;

            Refresh();
        }

        public SelectIncidentTypeViewModel()
        {

        }

        public async void Refresh()
        {
            try
            {
                // Replaces the current cancellation token; a cancelled request is dropped quietly
                // by the catch below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var incidentTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypes(token);
                // Each type is mapped from ImdId, Description and Comment, with an empty fourth
                // argument.
                IncidentTypes = incidentTypes.Select(x => new ReportTypes(x.ImdId, x.Description, x.Comment, "")).ToList();
                // Runs after the list is assigned, so loading data alone does not leave the view
                // model dirty.
                RemoveIsDirty();
            }
            catch (OperationCanceledException)
            {
            }
        }

        public override void Cleanup()
        {
            _backAction = null;
            _selectAction = null;

            base.Cleanup();
        }
    }
}
