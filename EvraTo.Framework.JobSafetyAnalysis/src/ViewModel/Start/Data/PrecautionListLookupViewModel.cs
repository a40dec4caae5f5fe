/*
 * Adds a bindable IsSelected flag to a lookup entry, raising property-change notification whenever
 * its value changes.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class PrecautionListLookupViewModel : LookupViewModel
    {
        private Action<LookupViewModel> _selectedAction;
        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set => Set(() => IsSelected, ref isSelected, value);
        }

        public PrecautionListLookupViewModel() : base()
        {
        }
    }
}
