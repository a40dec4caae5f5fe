// Stand-in for the DevExpress WPF dashboard view model as its items see it.
using System;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public interface IBaseDashboardViewModel
    {
        BindableBase Title { get; }

        IDashboardItemWrapper Layout { get; }

        void Invalidate(Action action);

        void RaiseLayoutChanged();
    }
}
