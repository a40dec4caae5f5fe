/*
 * Bindable calendar activity entry holding an id and a description; both setters go through the
 * MVVM Light Set helper, which raises PropertyChanged only when the value changes.
 */
using System;
using Sdcontracts.Enums.Common;
using Sdcontracts.Enums.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar
{
    class ActivityDetailViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        public String _id;

        public string Id
        {
            get { return this._id; }
            set { Set<String>(ref _id, value); }
        }

        public String _description;

        public string Description
        {
            get { return this._description; }
            set { Set<String>(ref _description, value); }
        }
    }
}
