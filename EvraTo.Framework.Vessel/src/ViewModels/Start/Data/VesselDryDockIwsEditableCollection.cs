/*
 * Editable collection of one vessel's dry-dock detail rows, loaded from the vessel data service
 * and numbered for display. Collection changes, item updates, validation, deletion and the
 * callback handed to each row all invoke SelectedItemChanged so an owner can refresh. Deleting a
 * row with a VdiId only flags it VdiDeleted and leaves it in Items, and VesselDryDockIwsCount
 * counts only rows without that flag. The parameterless constructor targets the designer and adds
 * one sample row only in design mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class VesselDryDockIwsEditableCollection : BaseEditableCollection<VesselDryDockIwsdetailViewModel>
    {
        #region Private Member
        private string _vesselId;
        private int _vesselDryDockIwsCount;
        #endregion

        /// <summary>
        /// Refresh hook supplied by the owner. It is null-checked before each call and cleared by
        /// Cleanup.
        /// </summary>
        public Action SelectedItemChanged;

        public int VesselDryDockIwsCount
        {
            get
            {
				// Rows whose VdiDeleted is null or false are counted and flagged rows are not.
				// Example: three rows with one flagged true gives 2.
				return Items != null ? Items.Count(x => x.VdiDeleted != true) : 0;
			}
        }

        #region Constructor

        public VesselDryDockIwsEditableCollection(INavigationContext context, string vesselId)
            : base(context)
        {
            _vesselId = vesselId;
        }

        public VesselDryDockIwsEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new VesselDryDockIwsdetailViewModel(new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetail()
                {
                    Company = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Company() { CmpName = "Sample Shipyard Ltd" },
                    Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { PrtName = "Mumbai" },
                    VdiFromDate = DateTime.Now.AddDays(-35),
                    VdiRemark = "Test 1",
                    VdiToDate = DateTime.Now,
                    VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup()
                    {
                        VlkDescription = "Dry Dock"
                    }
                }, NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Data Load

        private void OnDryDockDetailsUpdate()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            List<EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetail> data = null;
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // A cancellation surfaces as OperationCanceledException and is swallowed, leaving
                // data null so that no rows are added. The finally block removes the busy mark on
                // every path.
                data = await VMService.DataService.VesselServiceCoreAPI.GetVesselDryDockIwsdetail(_vesselId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Numbers the loaded rows from 1 in service order, giving SequenceNo values "1.",
            // "2.", and so on. This method clears no existing items itself.
            int count = 1;

            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new VesselDryDockIwsdetailViewModel(x, NavigationContext, _vesselId, true, OnDryDockDetailsUpdate) { SequenceNo = (count++).ToString() + "." }));
            }
        }

        public override object Create()
        {
            // The next number counts only rows not flagged deleted. Example: two live rows and one
            // deleted row give "3.".
            var count = Items.Count(x => x.VdiDeleted == null || x.VdiDeleted == false) + 1;
            return new VesselDryDockIwsdetailViewModel(new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetail() { VesId = _vesselId }, NavigationContext, _vesselId, true, OnDryDockDetailsUpdate)
            { SequenceNo = (count++).ToString() + "." };
        }

        /// <summary>
        /// When Items exists the row's own Validate result decides acceptance, and with Items null
        /// the row is accepted unchecked. The owner is notified in both cases.
        /// </summary>
        protected override bool ValidateItem(VesselDryDockIwsdetailViewModel item, IDictionary<string, object> oldValues)
        {
			if (Items != null)
            {

                if (!item.Validate())
                {
                    if (SelectedItemChanged != null)
                    {
                        SelectedItemChanged();
                    }

				return false;
				}
			}

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }

            return true;
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }

            // The count is re-raised on every collection change so bound totals stay current, and
            // the owner is notified before base handling runs.
            RaisePropertyChanged(() => VesselDryDockIwsCount);
            base.OnCollectionChanged(e);
        }

        protected override void UpdateItem(VesselDryDockIwsdetailViewModel item)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            base.UpdateItem(item);
        }
		#endregion

		#region Command Execution

		/// <summary>
		/// Flags the selected row deleted, and also removes it from Items when its VdiId is blank.
		/// Selection is cleared only when Items ends up empty.
		/// </summary>
		protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.VdiDeleted = true;
			}

            if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.VdiId))
            {
                Items.Remove(SelectedItem);
            }

            if (Items != null && !Items.Any() && SelectedItem != null)
            {
                SelectedItem = null;
            }

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }

            // A row that was only flagged leaves Items unchanged and OnCollectionChanged does not
            // run, so the count has to be re-raised here.
            RaisePropertyChanged(() => VesselDryDockIwsCount);
        }
		#endregion
		public override void Cleanup()
		{

            // Dropping the hook stops the collection from calling back into its owner after
            // cleanup.
            if(SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

			base.Cleanup();
		}
	}
}
