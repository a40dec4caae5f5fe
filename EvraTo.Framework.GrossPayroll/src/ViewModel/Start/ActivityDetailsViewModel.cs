/*
 * Holds a type label and a count as two bindable properties; each raises change notification
 * through Set when its value changes.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class ActivityDetailsViewModel : BaseViewModel
    {
        private string _type;
        private int _count;

        public string Type
        {
            get { return _type; }

            set { Set(() => Type, ref _type, value); }
        }

        public int Count
        {
            get { return _count; }

            set { Set(() => Count, ref _count, value); }
        }
    }
}
