using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// Dialog that searches the vessel's requisitions for the defect's component and category and
    /// links the chosen ones to the defect.
    /// </summary>
    public class LinkRequisitionDialogViewModel : BaseNavigationViewModel
    {
        private DefectLinkRequisitionCollectionViewModel _requisitions;
        private string _vesselName;
        private RelayCommand _addCommand;

        public LinkRequisitionDialogViewModel() : base("Link Requisition", "Link Requisition", null)
        {
        }

        /// <summary>
        /// The requisitions found.
        /// </summary>
        public DefectLinkRequisitionCollectionViewModel Requisitions
        {
            get { return _requisitions; }
            set { Set(() => Requisitions, ref _requisitions, value); }
        }

        /// <summary>
        /// The vessel the requisitions belong to.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Links the chosen requisitions; it is offered once a requisition not yet linked is chosen.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddRequisitions, CanAddRequisitions)); }
        }

        /// <summary>
        /// Takes the vessel, component, category and already linked requisitions from the parameter
        /// dictionary and searches.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters == null)
            {
                return;
            }

            VesselName = GetValue(parameters, "VesselName") as string;
            if (_requisitions != null)
            {
                _requisitions.Cleanup();
            }

            Requisitions = new DefectLinkRequisitionCollectionViewModel(
                NavigationContext,
                GetValue(parameters, "CategoryId") as string,
                GetValue(parameters, "ComponentId") as string,
                GetValue(parameters, "VesselId") as string,
                GetValue(parameters, "LinkedRequisition") as List<string> ?? new List<string>());
            Requisitions.OnRefreshComplete = RaiseCommandChanges;
            Requisitions.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            if (_requisitions != null)
            {
                _requisitions.Cleanup();
                _requisitions = null;
            }

            _addCommand = null;
            base.Cleanup();
        }

        private static object GetValue(Dictionary<string, object> parameters, string key)
        {
            object value;
            return parameters.TryGetValue(key, out value) ? value : null;
        }

        private bool CanAddRequisitions()
        {
            return !IsBusy && Requisitions != null && Requisitions.SelectedItems != null && Requisitions.SelectedItems.Any(x => !x.IsAlreadyLinked);
        }

        /// <summary>
        /// Sends the order ids of the chosen requisitions to the defect's requisition list and closes.
        /// </summary>
        private void AddRequisitions()
        {
            var orderIds = Requisitions.SelectedItems.Where(x => !x.IsAlreadyLinked).Select(x => x.OrdId).ToList();
            Messenger.Default.Send(orderIds, Constant.LinkRequisitions);
            Close();
        }
    }
}
