/*
 * Declares a class with no members, fields or state in the view-model base namespace.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No access modifier makes it internal, so only code in this assembly can see it.
    /// </summary>
    class ValidateInspectionReportRequestViewModel
    {
    }
}
