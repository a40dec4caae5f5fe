/*
 * Holds the vessel mapping view models a user picks target vessels from, keeping a select-all flag
 * and a selected count in step with each vessel's selection. RefreshVesselDetailsAsync loads the
 * full list once through a paged service call and hands it to InitCollection. InitCollection wraps
 * the entities, hooks each vessel's selection event, then preselects the vessels whose ids the
 * VesselIdRequested handlers supply. Busy-state and per-vessel selection changes are passed on
 * through IsBusyChanged and IsSelectedChanged, and Cleanup detaches all outside listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CopyToVesselItemCollection : SpecialisedObservableCollection<MappingVesselDetailsViewModel>
    {
        #region Events

        public event EventHandler IsBusyChanged;

        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Handlers add the ids of vessels to preselect into the supplied list; the event is raised
        /// anew each time SelectedVesselIds is read.
        /// </summary>
        public event EventHandler<List<string>> VesselIdRequested;

        #endregion Events

        #region Public Variables

        /// <summary>
        /// The vessel mapping request as XML, as the mapped vessel lists page with it; Cleanup
        /// clears it.
        /// </summary>
        public string XmlRequest { get; set; }

        /// <summary>
        /// Only ever set to true or false here: true when the collection has at least one vessel
        /// and every vessel is selected.
        /// </summary>
        private bool? _isSelectAll = false;

        public bool? IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
        }

        /// <summary>
        /// With no VesselIdRequested handler the list stays empty, so nothing gets preselected;
        /// with several handlers, each adds to the same list.
        /// </summary>
        private List<string> SelectedVesselIds
        {
            get
            {
                List<string> ids = new List<string>();

                if (VesselIdRequested != null)
                {
                    VesselIdRequested(this, ids);
                }

                return ids;
            }
        }

        private int _selectedVesselsCount;

        public int SelectedVesselsCount
        {
            get { return _selectedVesselsCount; }
        }

        private string _dcdId;

        public string DcdId
        {
            get
            {
                return _dcdId;
            } set { _dcdId = value; }
        }

        #endregion Public Variables

        #region Constructor

        /// <summary>
        /// Only this constructor subscribes to the collection's own PropertyChanged, so
        /// IsBusyChanged is relayed only for collections built with a navigation context.
        /// </summary>
        public CopyToVesselItemCollection(INavigationContext context)
            : base(context)
        {
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Design-time constructor; it wires no handlers, so busy changes are not relayed from it.
        /// </summary>
        public CopyToVesselItemCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Raise Refresh Complete

        /// <summary>
        /// Reads the requested ids once into tempVesselIds, so the event fires once rather than per
        /// vessel. Matching vessels are marked selected and none are deselected. The flag and count
        /// are then recomputed once. For example, with vessels A, B, C and requested ids [B], only
        /// B is marked, IsSelectAll becomes false and SelectedVesselsCount becomes 1.
        /// </summary>
        private void OnRefreshListComplete()
        {
            List<string> tempVesselIds = SelectedVesselIds;

            this.ToList().ForEach(vessel =>
            {
                if (tempVesselIds.Contains(vessel.VesselId))
                    vessel.SetIsSelectedInternally(true);
            });

            UpdateIsSelectAllInternally();

            UpdateSelectedVesselsCount();
        }

        #endregion Raise Refresh Complete

        #region OnPropertyChanged

        /// <summary>
        /// Only a change to IsBusy becomes an IsBusyChanged event; every other property change is
        /// ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e != null && !String.IsNullOrWhiteSpace(e.PropertyName) && Object.Equals(e.PropertyName, "IsBusy"))
            {
                RaiseIsBusyChanged();
            }
        }

        #endregion OnPropertyChanged

        #region RaiseIsBusyChanged

        private void RaiseIsBusyChanged()
        {
            if (IsBusyChanged != null)
            {
                IsBusyChanged(this, EventArgs.Empty);
            }
        }

        #endregion RaiseIsBusyChanged

        #region OnIsSelectedChanged

        /// <summary>
        /// The flag and count are recomputed before outside listeners are notified, so handlers of
        /// IsSelectedChanged read up-to-date values.
        /// </summary>
        private void OnIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateIsSelectAllInternally();

            UpdateSelectedVesselsCount();

            RaiseIsSelectedChanged();
        }

        #endregion OnIsSelectedChanged

        #region UpdateIsSelectAllInternally

        private void UpdateIsSelectAllInternally()
        {
            // GetValueOrDefault treats a null IsSelected as not selected. The Count > 0 check
            // makes an empty list report false instead of the true that All returns for no items.
            _isSelectAll = this.Count > 0 && this.ToList().All(vessel => vessel.IsSelected.GetValueOrDefault());
            RaisePropertyChanged(() => IsSelectAll);
        }

        #endregion UpdateIsSelectAllInternally

        #region UpdateSelectedVesselsCount

        private void UpdateSelectedVesselsCount()
        {
            // Counts vessels whose IsSelected is true; for example, 5 vessels with 2 true, 1 null
            // and 2 false give 2.
            _selectedVesselsCount = this.Count(vessel => vessel.IsSelected.GetValueOrDefault());
            RaisePropertyChanged(() => SelectedVesselsCount);
        }

        #endregion UpdateSelectedVesselsCount

        #region RaiseIsSelectedChanged

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion RaiseIsSelectedChanged

        #region InitCollection

        /// <summary>
        /// Expects a non-null list, since Select throws on null. Each view model is hooked to
        /// OnIsSelectedChanged before it is added, and IsInitialLoad is cleared before the
        /// requested selection is restored.
        /// </summary>
        public void InitCollection(List<Contracts.Custom.PMSLibrary.MappingVesselDetails> result)
        {
            // Convert from 'Entities' to 'Entities ViewModel'.
            List<MappingVesselDetailsViewModel> viewModelList = result.Select(x => new MappingVesselDetailsViewModel(x, NavigationContext)).ToList();

            // Subscibe 'IsSelectedChanged' eventhandler.
            viewModelList.ForEach(vessel => vessel.IsSelectedChanged += OnIsSelectedChanged);

            // Add to observable collection list.
            AddRange(viewModelList);

            // Set IsInitialLoad flag to False.
            IsInitialLoad = false;

            // Call 'OnRefreshListComplete'.
            OnRefreshListComplete();
        }

        #endregion InitCollection

        #region RefreshVesselDetailsAsync

        public async Task RefreshVesselDetailsAsync()
        {
            // Loads only while IsInitialLoad is true. In this class only InitCollection clears it,
            // so a cancelled call or an empty result leaves the flag set and a later call tries
            // again.
            if (IsInitialLoad)
            {
                List<Contracts.Custom.PMSLibrary.MappingVesselDetails> result = null;

                // The token is taken before the busy count is raised and is passed into every page
                // request.
                var cancellationToken = GetCurrentCancellationToken();

                AddIsBusy();

                // Page size is 1000. An OperationCanceledException is swallowed and leaves result
                // null, while any other exception propagates after the finally block.
                try
                {
                    // Get all vessel mappings page by page
                    result = await SharedFunctions.GetTotalItemsByPagedServiceAsync(1000, async (PagedRequest pageRequest) =>
                        await VMService.DataService.PMSLibraryService.GetVesselMappingDetialsList(pageRequest, cancellationToken));
                }
                catch (OperationCanceledException)
                {
                    // Ignored..
                }
                finally
                {
                    // Sits in finally so the busy count added above is removed on success,
                    // cancellation or error alike.
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // Initialise the Entity collection
                    InitCollection(result);
                }
            }
        }

        #endregion RefreshVesselDetailsAsync

        #region Cleanup

        /// <summary>
        /// Clears XmlRequest, then removes every handler from each of the three outside events and
        /// nulls them before the base cleanup runs. Listeners are no longer called and are no
        /// longer referenced by this collection.
        /// </summary>
        public override void Cleanup()
        {
            XmlRequest = null;

            if (IsBusyChanged != null)
            {
                foreach (var methodToInvoke in IsBusyChanged.GetInvocationList())
                {
                    IsBusyChanged -= (EventHandler)methodToInvoke;
                }

                IsBusyChanged = null;
            }

            if (IsSelectedChanged != null)
            {
                foreach (var methodToInvoke in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)methodToInvoke;
                }

                IsSelectedChanged = null;
            }

            if (VesselIdRequested != null)
            {
                foreach (var methodToInvoke in VesselIdRequested.GetInvocationList())
                {
                    VesselIdRequested -= (EventHandler<List<string>>)methodToInvoke;
                }

                VesselIdRequested = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
