/*
 * Holds a list of further control measure items, which are AdditionalControlMeasureViewModel
 * instances, and numbers each new one with a running serial. Create starts the serial from the
 * current item count on first use and increments it. Cancel takes it back, so a cancelled new item
 * frees its number. New and updated items get the current time as ActionDate, a review date one
 * year later and ReportedBy as their updater. Every command refresh also runs the optional
 * CollectionPropertyChanged callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class FurtherControlMeasureCollectionViewModel : BaseEditableCollection<Module.ViewModelBase.AdditionalControlMeasureViewModel>
    {
        /// <summary>
        /// Optional callback run on every command refresh. Cleanup clears it, so the subscriber is
        /// no longer held after cleanup.
        /// </summary>
        public Action CollectionPropertyChanged;

        /// <summary>
        /// Zero means not yet started. Example: with 3 items, the first Create sets it to 3 and
        /// then to 4, giving "4". A Cancel brings it back to 3, so the next Create reuses "4".
        /// </summary>
        private int _furtherControlNumberSerialNumber = 0;

        private string _reportedBy;
        /// <summary>
        /// A plain property with no notification. Create and UpdateItem read it at the moment they
        /// run.
        /// </summary>
        public string ReportedBy
        {
            get { return _reportedBy; }
            set { _reportedBy = value; }
        }

        public FurtherControlMeasureCollectionViewModel(INavigationContext context, string reportedBy = null) : base(context)
        {
            _reportedBy = reportedBy;
        }

        public override object Create()
        {
            // Starts from ItemsCount only while the counter is zero. This happens again whenever
            // cancels bring it back to zero, for example after creating and then cancelling the
            // first item of an empty list.
            if (_furtherControlNumberSerialNumber == 0)
            {
                _furtherControlNumberSerialNumber = ItemsCount;
            }

            _furtherControlNumberSerialNumber++;
            return new Module.ViewModelBase.AdditionalControlMeasureViewModel(NavigationContext)
            {
                AdditionalControlRARNumber = _furtherControlNumberSerialNumber.ToString(),
                ActionDate = DateTime.Now,
                UpdatedBy = ReportedBy,
                IsFCMEditable = true,
                ReviewDate = DateTime.Now.AddYears(1)

            };
        }

        /// <summary>
        /// Loads nothing and returns a completed task, so the items come only from what callers
        /// add.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<Module.ViewModelBase.AdditionalControlMeasureViewModel>(null);
        }

        protected override void Cancel(Module.ViewModelBase.AdditionalControlMeasureViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.ClearIsDirty();
            }

            // Decremented on every cancel, whichever item was being edited.
            _furtherControlNumberSerialNumber--;
        }

        protected override void UpdateItem(Module.ViewModelBase.AdditionalControlMeasureViewModel item)
        {
            // An empty list skips the stamping and the selection but still refreshes commands.
            // Otherwise the edited item is restamped and the first item is selected.
            if (Items != null && Items.Any())
            {
                item.ActionDate = System.DateTime.Now;
                item.ReviewDate = System.DateTime.Now.AddYears(1);
                item.UpdatedBy = ReportedBy;

                SelectedItem = Items.FirstOrDefault();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// A null item is treated as valid. Otherwise the item's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(Module.ViewModelBase.AdditionalControlMeasureViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                return item.Validate();
            }
            else
                return true;
        }

        protected override void RaiseCommandChanges()
        {
            // The callback runs before the base class refreshes its commands.
            if(CollectionPropertyChanged != null)
            {
                CollectionPropertyChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (CollectionPropertyChanged != null)
            {
                CollectionPropertyChanged = null;
            }
            base.Cleanup();
        }
    }
}
