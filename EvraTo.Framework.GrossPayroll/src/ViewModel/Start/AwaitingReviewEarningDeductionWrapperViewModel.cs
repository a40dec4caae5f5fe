/*
 * Holds values describing a client, a vessel and its crew for an awaiting-review earnings and
 * deductions view, plus a selection flag and a collection of deduction columns. Each property
 * keeps its value in a private field and routes assignments through the base class's Set helper so
 * that bound views can be notified. Cleanup releases the column collection before the base class
 * cleans up.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AwaitingReviewEarningDeductionWrapperViewModel : BaseViewModel
    {
        private string _clientName;
        /// <summary>
        /// Gets or sets the _client name.
        /// </summary>
        /// <value>
        /// The _client name.
        /// </value>
        public string ClientName
        {
            get => _clientName;
            set => Set(() => ClientName, ref _clientName, value);
        }

        private string _vesselName;
        /// <summary>
        /// Gets or sets the _vessel name.
        /// </summary>
        /// <value>
        /// The _vessel name.
        /// </value>
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        private int _crewCount;
        /// <summary>
        /// Gets or sets the _crew count.
        /// </summary>
        /// <value>
        /// The _crew count.
        /// </value>
        public int CrewCount
        {
            get => _crewCount;
            set => Set(() => CrewCount, ref _crewCount, value);
        }

        /// <summary>
        /// Cleanup releases this field and no other; it stays null until a collection is assigned.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _columns;
        public SpecialisedObservableCollection<DeductionGenericColumn> Columns
        {
            get => _columns;
            set => Set(() => Columns, ref _columns, value);
        }

        private int _imo;
        public int IMO
        {
            get => _imo;
            set => Set(() => IMO, ref _imo, value);
        }

        private string _type;
        public string Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }

        private DateTime _builtDate;
        public DateTime BuiltDate
        {
            get => _builtDate;
            set => Set(() => BuiltDate, ref _builtDate, value);
        }

        /// <summary>
        /// Age is stored as its own string, and nothing here derives it from BuiltDate.
        /// </summary>
        private string _age;
        public string Age
        {
            get => _age;
            set => Set(() => Age, ref _age, value);
        }

        private string _status;
        public string Status
        {
            get => _status;
            set =>Set(() => Status, ref _status, value);
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            // Besides Set, this setter raises the IsSelected notification explicitly on every
            // assignment, even when the new value equals the old one.
            set { Set(() => IsSelected, ref _isSelected, value); RaisePropertyChanged(nameof(IsSelected)); }
        }

        public AwaitingReviewEarningDeductionWrapperViewModel()
        {
            
        }

        public override void Cleanup()
        {
            // The null check lets Cleanup run safely when Columns was never assigned, or a second
            // time, because the property is set to null after the collection's own Cleanup.
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
            // Base cleanup runs last, after the collection has been released.
            base.Cleanup();
        }

    }
}
