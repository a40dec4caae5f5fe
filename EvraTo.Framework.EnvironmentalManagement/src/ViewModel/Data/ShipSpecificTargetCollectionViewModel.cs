/*
 * Holds the SEEMP ship-specific target comments for one record, each named "Ship Specific N" after
 * its position in the list. Create builds a comment carrying the collection's ScaId and the record
 * id, numbered one past the current ItemsCount. OnCollectionChanged and UpdateItem renumber every
 * item from 1, so names stay in order after adds, removals and edits. Any item property change
 * calls the owner's RaiseExternalCommandChanges action.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using System.ComponentModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class ShipSpecificTargetCollectionViewModel : BaseEditableCollection<SeempVesselMasterCommentViewModel>
    {
        public Action RaiseExternalCommandChanges;

        /// <summary>
        /// Record id from the constructor, written as SphId into each new comment.
        /// </summary>
        private string _seempId;

        private string _vesselId;

        private string _scaId;
        public string ScaId
        {
            get
            {
                return _scaId;
            }
            set
            {
                Set(() => this.ScaId, ref _scaId, value);
            }
        }
        private int _sequenceNumber = 0;
        public ShipSpecificTargetCollectionViewModel(INavigationContext navigationContext, string _vesId, string sphId, Action raiseCommandChange) : base(navigationContext)
        {
            RaiseExternalCommandChanges = raiseCommandChange;
            _vesselId = _vesId;
            _seempId = sphId;
        }

        /// <summary>
        /// No loading happens here; items come only from Create, and the delay just yields an
        /// awaitable.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await Task.Delay(1);
        }

        public override object Create()
        {
            AddIsDirty();
            // With two items, the new comment is named "Ship Specific 3".
            _sequenceNumber = ItemsCount;
            _sequenceNumber = _sequenceNumber + 1;
            SeempVesselMasterCommentViewModel vm = new SeempVesselMasterCommentViewModel(new SeempVesselMasterComment() { ScaId = ScaId,SphId=_seempId,CategoryName = "Ship Specific "+ _sequenceNumber.ToString() }, NavigationContext, true);
            vm.PropertyChanged += RaiseExtCommandChange;
            // Comment validation on new entries always passes.
            vm.ValidateComments=()=> { return true; };
            return vm;
        }


        private void RaiseExtCommandChange(object sender, PropertyChangedEventArgs e)
        {
            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges();
        }

        /// <summary>
        /// Renumbers every item before the base raises the event, so removing the second of three
        /// items leaves the names "Ship Specific 1" and "Ship Specific 2".
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            _sequenceNumber = 0;
            foreach (var item in this.Items)
            {
                _sequenceNumber = _sequenceNumber + 1;
                item.CategoryName = "Ship Specific " + _sequenceNumber.ToString();
            }
            base.OnCollectionChanged(e);
        }




        protected override void UpdateItem(SeempVesselMasterCommentViewModel updatedItem)
        {
            // Renumbers the same way after an edit, so names always follow the current positions
            // in Items.
            _sequenceNumber = 0;
            foreach (var item in this.Items)
            {
                _sequenceNumber = _sequenceNumber + 1;
                item.CategoryName = "Ship Specific " + _sequenceNumber.ToString();
            }
            base.UpdateItem(updatedItem);
        }
    }
}
