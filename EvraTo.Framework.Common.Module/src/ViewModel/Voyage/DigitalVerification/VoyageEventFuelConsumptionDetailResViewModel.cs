/*
 * Provides the OnInitialised step that the constructor calls last. It does no work, so
 * construction ends with OnCreated's setup.
 */
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class VoyageEventFuelConsumptionDetailResViewModel
    {
        private void OnInitialised()
        {

        }

    }
}
