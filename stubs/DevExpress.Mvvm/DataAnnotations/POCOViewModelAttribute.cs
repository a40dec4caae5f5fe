// Stand-in for the DevExpress MVVM library's POCOViewModel attribute: marks a view model made through ViewModelSource.
using System;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class POCOViewModelAttribute : Attribute
    {
    }
}
