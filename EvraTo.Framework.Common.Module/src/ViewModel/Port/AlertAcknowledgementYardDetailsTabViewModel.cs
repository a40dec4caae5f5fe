/*
 * Shows the companies mapped to one port and the yard and certificate details of whichever company
 * is selected. Refresh starts the company load for the port id held in Parameter, filtered to the
 * Shipyard and Yard company types. When that list arrives, its first entry is selected, and the
 * selection handler loads that company's yard detail and certificate attachments. Each service
 * call keeps the inherited busy state raised while it runs and uses the view model's current
 * cancellation token. Cleanup releases the child view models and lists and detaches OnTabSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;


namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class AlertAcknowledgementYardDetailsTabViewModel : TabItemViewModel<string>
    {
        private string _selectedYardId;
        private SpecialisedObservableCollection<CompanyPortMapResponseViewModel> _mapCompanyList;
        private YardDetailViewModel _yard;
        private DocumentDetailCollectionViewModel _items;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Invoked with this tab each time the tab becomes selected; Cleanup sets it to null so
        /// subscribers are no longer kept.
        /// </summary>
        public Action<TabItemViewModel> OnTabSelected;

        #region Model Property
        public SpecialisedObservableCollection<CompanyPortMapResponseViewModel> MapCompanayList
        {
            get { return _mapCompanyList; }
            set { Set(() => MapCompanayList, ref _mapCompanyList, value); }
        }

        public YardDetailViewModel Yard
        {
            get { return _yard; }
            set { Set(() => Yard, ref _yard, value); }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }


        #endregion Model Property

        /// <summary>
        /// Uses the design-time navigation context and the header text "SHIP YARD".
        /// </summary>
        public AlertAcknowledgementYardDetailsTabViewModel() : base(NavigationContext.DesignContext(), "SHIP YARD", false)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// The company load is started but not awaited, so the direction lists are set and Refresh
        /// returns while the request is still running.
        /// </summary>
        public override void Refresh(string parameter)
        {
           var task =  GetMappedCompanydetailbyport(GetCurrentCancellationToken());
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        #region Override Method(s)
        /// <summary>
        /// Subscribers are told about the selection before the base selection handling runs, and
        /// neither step happens when the tab is being deselected.
        /// </summary>
        protected override void OnSelected()
        {
            if (IsSelected)
            {
                RaiseOnTabSelected();
            }

            if (IsSelected)
            {
                base.OnSelected();
            }
        }

        #endregion Override Method(s)

        #region Private Methor(s)
        
        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
        /// even when the call is cancelled or throws.
        /// </summary>
        private async Task GetMappedCompanydetailbyport(CancellationToken token)
        {
            AddIsBusy();
            List<CompanyPortMapResponse> mapCompanies = null;

            try
            {
                // With no port id, no request is made and the existing company list is left as it
                // was.
                if (!string.IsNullOrWhiteSpace(Parameter))
                {
                    mapCompanies = await VMService.DataService.MaintainerService.GetMappedCompanyDetailByport(GetRequest(), token);
                }
            }
            catch (OperationCanceledException)
            {
                //NOOP
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled, null or empty result leaves the previous MapCompanayList in place
            // rather than clearing it.
            if (mapCompanies != null && mapCompanies.Any())
            {
                MapCompanayList = new SpecialisedObservableCollection<CompanyPortMapResponseViewModel>(mapCompanies.Select(x =>new CompanyPortMapResponseViewModel(x, NavigationContext)));
                // The handler is attached before the first item is selected, so the initial
                // selection goes through the same yard-loading path as a later user choice.
                MapCompanayList.OnSelectedItemChanged = OnMapCompanayListSelectChage;
                MapCompanayList.SelectedItem = MapCompanayList.FirstOrDefault();
            }
        }

        /// <summary>
        /// A null selection, for example when the selection is cleared, loads nothing and keeps the
        /// yard shown before.
        /// </summary>
        private void OnMapCompanayListSelectChage(CompanyPortMapResponseViewModel model)
        {
            if (model != null)
            {
                _selectedYardId = model.YrdId;
                RefreshYardDetail(_selectedYardId);
            }
        }

        /// <summary>
        /// The attachments are rebuilt first, and then the yard detail is requested without waiting
        /// for it.
        /// </summary>
        private void RefreshYardDetail(string yrdId)
        {
            InitialiseAttachments(yrdId);

            var token = GetCurrentCancellationToken();

            var respose = GetYardDetail(yrdId, token);
        }

        /// <summary>
        /// A blank yard id skips the service call, and the code then falls through to the
        /// empty-yard branch.
        /// </summary>
        private async Task GetYardDetail(string YrdId, CancellationToken token)
        {
            AddIsBusy();
            YardDetail yardDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(YrdId))
                {
                    yardDetail = await VMService.DataService.MaintainerService.GetYardDetail(YrdId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //NOOP
            }
            finally
            {
                RemoveIsBusy();
            }

            // Yard is always replaced, with an empty YardDetailViewModel when there is no detail
            // or the call was cancelled, so the view never shows the previous company's yard.
            if (yardDetail != null)
            {
                Yard = new YardDetailViewModel(yardDetail, NavigationContext);
            }
            else
            {
                Yard = new YardDetailViewModel(NavigationContext);
            }
        }

        private void InitialiseAttachments(string yardId)
        {
            // The old collection is dropped before a new one is built for the newly selected yard.
            Items = null;

            // Only Certificate documents of the PortAndYard sub-module that belong to this yard id
            // are requested.
            Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
            {
                SourceId = yardId,
                DocumentSubModule = SubModule.PortAndYard,
                Category = DocumentCategory.Certificate,
                EtxId = "METX00000001"
            });

            Items.Refresh();

        }

        /// <summary>
        /// Builds the filter sent to the service: the port id comes from the tab parameter, and the
        /// company types are the keys of Shipyard and Yard.
        /// </summary>
        private CompanyPortMapRequest GetRequest()
        {
            return new CompanyPortMapRequest
            {
                PortId = Parameter,
                CompTypeList = new List<string> 
                { 
                    EnumsHelper.GetKeyValue<CompanyTypeEnum>(CompanyTypeEnum.Shipyard),
                    EnumsHelper.GetKeyValue<CompanyTypeEnum>(CompanyTypeEnum.Yard)
                }
            };
        }
        private void RaiseOnTabSelected()
        {
            OnTabSelected?.Invoke(this);
        }

        #endregion Private Methor(s)
        /// <summary>
        /// Each child is cleaned before its field is nulled. The company list is cleaned only when
        /// it has entries, the wrappers first and then the collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_yard != null)
            {
                _yard.Cleanup();
                _yard = null;
            }

            if (_mapCompanyList != null && _mapCompanyList.Any())
            {
                _mapCompanyList.ForEach(x => x.Cleanup());
                _mapCompanyList.Cleanup();
                _mapCompanyList = null;
            }

            if (_latitudeDirectionList != null)
            {
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }

            OnTabSelected = null;

            base.Cleanup();
        }
    }
}
