/*
 * Holds the spares chosen for a move as editable rows and reports any change to those rows through
 * a callback. The constructor wraps each supplied search response in a row view model stamped with
 * the vessel id. RefreshItems later hooks each row's change events, prepares its counts,
 * validations and dirty tracking, and adds the rows to the collection.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares
{
    public class MoveSparesEditableCollectionViewModel : BaseEditableCollection<MoveSpareSearchResponseViewModel>
    {
        private List<MoveSpareSearchResponseViewModel> _selectedmovespares;

        private Action _raiseExternalChanges;
        public Action RaiseExternalChanges
        {
            get { return _raiseExternalChanges; }
            set { Set(() => RaiseExternalChanges, ref _raiseExternalChanges, value); }
        }

        public MoveSparesEditableCollectionViewModel(INavigationContext context, string vesselId, List<MoveSpareSearchResponse> selectedmovespares) : base(context)
        {
            // Null or empty input leaves the list null, so RefreshItems adds nothing.
            if (selectedmovespares != null && selectedmovespares.Any())
            {
                _selectedmovespares = new List<MoveSpareSearchResponseViewModel>(selectedmovespares.Select(x => new MoveSpareSearchResponseViewModel(x, NavigationContext, false) { VesselId = vesselId }));
            }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            if (_selectedmovespares != null && _selectedmovespares.Any())
            {
                // Each row is subscribed first, then its counts and validations are set up, and
                // only then is its starting point for dirty tracking marked.
                _selectedmovespares.ForEach(x =>
                {
                    x.PropertyChanged += SparePropertyChnaged;
                    x.SetInitialCounts();
                    x.CreateValidationsForMoveSpare();
                    x.SetStartMarkDirty();
                });

                // All prepared rows are added together after setup.
                this.AddRange(_selectedmovespares);
            }
        }

        private void SparePropertyChnaged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        { 
            // Fires for any property name on any row, and does nothing while no callback is
            // assigned.
            RaiseExternalChanges?.Invoke();
        }
    }
}
