/*
 * Shows a yard's details in a dialog, along with a vessel header, the yard's attachments and its
 * berths. Refresh takes the yard and vessel IDs from a MarineMaintenanceParameter and starts the
 * vessel header and yard loads together without awaiting them. It then sets the direction lists
 * and the attachment collection at once. When the yard load ends, its result, or an empty yard
 * when there is none, becomes Yard and the berth list is rebuilt from it. Company details are
 * fetched on demand through GetComapanyInfoCommand, and only while CompanyInfo is still unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.CompanyMaintainer;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Port;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices
{
    public partial class YardDetailsDialogViewModel : BaseNavigationViewModel
    {
        private string _yardId;
        private string _vesselId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Attachment collection, built once on the first refresh and reloaded on later ones.
        /// </summary>
        private DocumentDetailCollectionViewModel _items = null;

        private YardDetailViewModel _yard;
        private YardBerthDetailCollection _yardBerthDetailList;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        /// <summary>
        /// Company details for the yard's CmpId; Refresh never resets this.
        /// </summary>
        private CompanyResponse _companyInfo;

        private RelayCommand _getComapanyInfoCommand;
        public RelayCommand GetComapanyInfoCommand => _getComapanyInfoCommand ?? (_getComapanyInfoCommand = new RelayCommand(GetComapanyInfo));

        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
            var ct = this.GetCurrentCancellationToken();
            // The combined task is not awaited, so the lines below run before either load
            // completes; each load manages its own busy marker.
            var taskAll = Task.WhenAll(new Task[]
            {
                    this.GetVesselHeaderDetails(),
                    this.GetYardDetail(ct)
            });

            InitialiseList();
            InitialiseAttachments();
        }

        private async Task GetVesselHeaderDetails()
        {
            // Created once and reused on later refreshes; only its VesselId is updated before each
            // reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail =
                    new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void ExtractParameter(object parameter)
        {
            // Any other parameter type leaves the previous yard and vessel IDs in place.
            if (parameter is MarineMaintenanceParameter)
            {
                var param = (MarineMaintenanceParameter)parameter;
                if (param != null)
                {
                    _yardId = param.YardId;
                    _vesselId = param.VesselId;
                }
            }
        }

        private void InitialiseList()
        {
            // Fixed hemisphere choices offered for the yard's coordinates.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        private void InitialiseAttachments()
        {
            // Built only on the first refresh, so its source and vessel IDs are those of the first
            // parameter; later refreshes only call Refresh on it.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext,
                                                              new AttachmentParameters
                                                              { 
                                                                SourceId = this._yardId,
                                                                VesselId = this._vesselId,
                                                                DocumentSubModule = SubModule.DATAMAINTAINER_YARD,
                                                                Category = DocumentCategory.YARD_ATTACHMENT, EtxId = "METX00000001" });
            }
            Items.Refresh();
        }

        private async Task GetYardDetail(CancellationToken token)
        {
            AddIsBusy();
            YardDetail yardDetail = null;
            try
            {
                // A blank yard ID skips the call, which leads to an empty yard.
                if (!string.IsNullOrWhiteSpace(_yardId))
                {
                    yardDetail = await VMService.DataService.MaintainerService.GetYardDetail(_yardId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Also runs after cancellation, with null, which gives an empty yard. Any other
            // exception from the call escapes before this line, leaving Yard and the berth list as
            // they were.
            InitYardDetail(yardDetail);
        }
        private void InitYardDetail(YardDetail yardDetail)
        {
            // Yard is always set here, so bindings and GetComapanyInfo find an object even when
            // nothing was loaded.
            if (yardDetail != null)
            {
                Yard = new YardDetailViewModel(yardDetail, this.NavigationContext, false);
            }
            else
            {
                this.Yard = new YardDetailViewModel(new YardDetail(), this.NavigationContext, false);
            }
            // Replaced on every load, so berths from an earlier yard do not linger.
            YardBerthDetailList = new YardBerthDetailCollection(NavigationContext);
            if (Yard != null && Yard.Entity != null && Yard.Entity.YardBerthDetails != null && Yard.Entity.YardBerthDetails.Any())
            {
                YardBerthDetailList.AddRange(Yard.Entity.YardBerthDetails.Select(x => new YardBerthDetailViewModel(x, NavigationContext)));
            }
        }
        private void GetComapanyInfo()
        {
            // Once CompanyInfo is set, later runs do nothing, even if the yard has since been
            // reloaded. A yard without a company ID triggers no fetch, and the fetch task is not
            // awaited.
            if (CompanyInfo == null)
            {
                if (Yard != null && !string.IsNullOrWhiteSpace(Yard.CmpId))
                {                    
                    var taskAll = GetCompanyDetailsById();
                }
            }
        }
        private async Task GetCompanyDetailsById()
        {
            AddIsBusy();
            try
            {
                // Every exception is swallowed and CompanyInfo then stays null, so running the
                // command again retries the fetch.
                CompanyInfo = await VMService.DataService.ShipsureMaintainerService.GetCompanyDetailsById(Yard.CmpId, GetCurrentCancellationToken());
            }
            catch (System.Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // Each attachment and berth item is cleaned up before its collection is cleared and
            // released.
            if (_items != null)
            {
                if (_items.Any())
                {
                    _items.ForEach(y => y.Cleanup());
                }
                _items.Clear();
                _items = null;
            }

            if (_yard != null)
            {
                _yard.Cleanup();
                _yard = null;
            }

            if (_yardBerthDetailList != null)
            {
                if (_yardBerthDetailList.Any())
                {
                    _yardBerthDetailList.ForEach(x => x.Cleanup());
                }
                _yardBerthDetailList.Clear();
                _yardBerthDetailList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }
            if (_latitudeDirectionList != null)
            {
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }
            if (_companyInfo != null)
            {
                _companyInfo = null;
            }
            if (_getComapanyInfoCommand != null)
            {
                _getComapanyInfoCommand = null;
            }

            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public YardDetailViewModel Yard
        {
            get { return _yard; }
            set
            {
                _yard = value;
                RaisePropertyChanged(() => Yard);
            }
        }

        /// <summary>
        /// Rebuilt by InitYardDetail from the berth details of Yard's entity.
        /// </summary>
        public YardBerthDetailCollection YardBerthDetailList
        {
            get { return _yardBerthDetailList; }
            set
            {
                _yardBerthDetailList = value;
                RaisePropertyChanged(() => YardBerthDetailList);
            }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set
            {
                _longitudeDirectionList = value;
                RaisePropertyChanged(() => LongitudeDirectionList);
            }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set
            {
                _latitudeDirectionList = value;
                RaisePropertyChanged(() => LatitudeDirectionList);
            }
        }

        public CompanyResponse CompanyInfo
        {
            get { return _companyInfo; }
            set
            {
                _companyInfo = value;
                RaisePropertyChanged(() => CompanyInfo);
            }
        }
    }
}
