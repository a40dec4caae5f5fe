/*
 * Edits one client's vessel mappings. RefreshItems loads the client's vessel details sorted by
 * vessel name, and Create adds an active new row with a temporary mapping id. ExecuteDelete
 * deactivates rows and keeps the previously saved ones in a deleted list.
 * GetEditedListForFinalSave merges dirty rows with those deleted saved rows into the entities to
 * send, after blanking the temporary ids of new rows; ResetNewMappedVesselList restores temporary
 * ids afterwards. An owner callback runs on each RaiseCommandChanges, and the client date range is
 * copied into rows when they are loaded or created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class VesselMappingCollectionViewModel : BaseEditableCollection<ClientVesselDetailViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Invoked before the base logic in RaiseCommandChanges. It is null after Cleanup.
        /// </summary>
        private System.Action _raisedCommandChanges;

        /// <summary>
        /// Raised only after a refresh that returned at least one row.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Deleted rows that were not new. Their entities join the final save list while they still
        /// carry a mapping id.
        /// </summary>
        private List<ClientVesselDetailViewModel> _deletedRecords;

        #endregion

        #region Public Properties
        private string _clientId;
        public string ClientId
        {
            get
            {
                return _clientId;
            }

            set
            {

                Set(() => this.ClientId, ref _clientId, value);

            }
        }

        /// <summary>
        /// Create sets this to false. Cancel sets it back to true only when ItemsCount is zero.
        /// </summary>
        private bool _canAddVessel = true;
        public bool CanAddVessel
        {
            get
            {
                return _canAddVessel;
            }

            set
            {

                Set(() => this.CanAddVessel, ref _canAddVessel, value);

            }
        }

        /// <summary>
        /// The dates are copied into rows in RefreshItems and Create. Rows that already exist are
        /// not updated when these dates change later.
        /// </summary>
        private DateTime? _clientStartDate;
        public DateTime? ClientStartDate
        {
            get
            {
                return _clientStartDate;
            }

            set
            {

                Set(() => this.ClientStartDate, ref _clientStartDate, value);

            }
        }

        private DateTime? _clientEndDate;
        public DateTime? ClientEndDate
        {
            get
            {
                return _clientEndDate;
            }

            set
            {

                Set(() => this.ClientEndDate, ref _clientEndDate, value);

            }
        }
        #endregion

        #region Constructor

        public VesselMappingCollectionViewModel(INavigationContext navigationContext, string clientId, System.Action raiseCommandChanges)
            : base(navigationContext)
        {
            ClientId = clientId;
            this._raisedCommandChanges = raiseCommandChanges;
            _deletedRecords = new List<ClientVesselDetailViewModel>();
        }
        #endregion

        #region Public Methods

        public List<ClientVesselDetail> GetEditedListForFinalSave()
        {
            // New rows lose their temporary id here, so their entities are sent with a null
            // mapping id. This changes the rows themselves.
            if(this.Items != null)
            {
                this.Items.ToList().ForEach(x =>
                {
                    if(x.IsNewMappedVessel)
                    {
                        x.ClientVesselMappingId = null;
                    }
                });
            }
            // A dirty row is included if it was already saved, whatever its IsActive, or if it is
            // new and still active. So a dirty new row with IsActive false is left out.
            List<ClientVesselDetail> returnValue = this.Where(item => item.IsDirty && (!item.IsNew || item.IsActive)).Select(item => item.Entity).ToList();


            // Deleted rows with a null or blank mapping id are skipped.
            returnValue.AddRange(_deletedRecords.Where(item =>!string.IsNullOrWhiteSpace( item.ClientVesselMappingId)).Select(item => item.Entity).ToList());

            return returnValue;
        }

        /// <summary>
        /// Gives new rows fresh temporary ids again after GetEditedListForFinalSave cleared them.
        /// The text is the running count followed by a literal "1": with 3 items the first new row
        /// gets "TempMapVesselId31" and the next "TempMapVesselId41".
        /// </summary>
        public void ResetNewMappedVesselList()
        {
            if(Items != null && Items.Any())
            {
                int mappedVesselcCount = Items.Count;
                // Only new rows take a number. Rows that were already saved keep their ids.
                this.Items.ToList().ForEach(x =>
                {
                    if (x.IsNewMappedVessel)
                    {
                        x.ClientVesselMappingId = "TempMapVesselId" + mappedVesselcCount.ToString() + (1);
                        mappedVesselcCount++;
                    }
                });
            }
        }

        #endregion

        #region Override Methods

        public async override Task RefreshItems(CancellationToken token)
        {
            // On cancellation result stays null, so no rows are added and OnRefreshComplete is not
            // raised.
            List<ClientVesselDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientVesselDetailsByClientId(ClientId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Loaded rows get RaiseCommandChanges as their callback, while rows built in
                // Create get none.
                AddRange(result.OrderBy(x => x.VesselName).Select(x => new ClientVesselDetailViewModel(x, NavigationContext, RaiseCommandChanges)));
                // Copies the date range into every item, including any that were present before
                // this refresh.
                this.Items.ToList().ForEach(vm=>
                {
                    vm.ClientStartDate = _clientStartDate;
                    vm.ClientEndDate = ClientEndDate;
                });
                // Skipped when the load was empty or cancelled.
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
        }

        public override object Create()
        {

            // The collection is marked dirty and the command state is raised before the new row
            // exists. The row is returned active and flagged new, carrying the client id and date
            // range.
            AddIsDirty();
            RaiseCommandChanges();
            CanAddVessel = false;
            ClientVesselDetail detail = new ClientVesselDetail() {
                ClientIdentifier=_clientId
            };

            // The temporary id carries a new Guid so that it is unique for ExecuteDelete, which
            // matches rows by id.
            detail.ClientVesselMappingId ="TempMapVesselId" + Guid.NewGuid().ToString("N");
            return new ClientVesselDetailViewModel(detail, NavigationContext) {  IsActive = true, IsNewMappedVessel = true , ClientStartDate=_clientStartDate, ClientEndDate=_clientEndDate} ;
        }

        protected override void Cancel(ClientVesselDetailViewModel item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            // ItemsCount is read before base.Cancel runs.
            CanAddVessel = this.ItemsCount == 0;
            base.Cancel(item, oldValues);
        }
        protected override void RaiseCommandChanges()
        {
            if (_raisedCommandChanges != null)
            {
                _raisedCommandChanges();
            }


            base.RaiseCommandChanges();
        }

        protected override bool ValidateItem(ClientVesselDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (this.Items != null)
            {
                // The item is flagged when any other row has the same VesselIdentifier. For
                // example, with two rows for the same vessel, validating either row sets its flag.
                // The flag is set before Validate is called.
                if (Items.Any(x => x != item && x.VesselIdentifier == item.VesselIdentifier))
                {
                    item.IsVesslAlreadyMapped = true;
                }
                else
                {
                    item.IsVesslAlreadyMapped = false;
                }
                if (!item.Validate())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
                return false;
        }
        protected override void ExecuteDelete()
        {
            if (this.SelectedItem != null)
            {
                // Rows are matched by mapping id, so every row sharing the selected row's id is
                // removed with it.
                List<ClientVesselDetailViewModel> detailsToBeDeleted = this.Where(detail => detail.ClientVesselMappingId == this.SelectedItem.ClientVesselMappingId).ToList();

                //to inactive the items to consider it as deleted
                detailsToBeDeleted.ForEach(item => item.IsActive = false);

                // New rows were never saved, so they are simply dropped. Saved rows are kept, with
                // IsActive false, so GetEditedListForFinalSave can send them.
                if (!this.SelectedItem.IsNewMappedVessel)
                {
                    _deletedRecords.AddRange(detailsToBeDeleted);
                }

                //remove range from the current list.
                RemoveRange(detailsToBeDeleted);

            }
        }
        #endregion


        #region Cleanup

        public override void Cleanup()
        {
            if (_raisedCommandChanges != null)
            {
                _raisedCommandChanges = null;
            }

            //cleaning up the deleted collection;
            if(_deletedRecords != null)
            {
                // Deleted rows are no longer in Items, so each one is cleaned up here before the
                // list is released.
                _deletedRecords.ForEach(item => { item.Cleanup(); });
                _deletedRecords.Clear();
                _deletedRecords = null;
            }

            OnRefreshComplete = null;
            base.Cleanup();
        }

        #endregion
    }
}
