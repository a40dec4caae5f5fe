/*
 * Wraps one invalid-result message for binding, reading Id and Description straight from the model
 * and giving null for both when the model is null.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory
{
    /// <summary>
    /// Binds one invalid-result message to the view.
    /// </summary>
    public class InvalidResultEntityComponentUIData : ObservableObject
    {
        public InvalidResultEntityComponentUIData(InvalidResultEntityComponentUIDataModel model)
        {
            Model = model;
        }

        /// <summary>
        /// Only the constructor sets Model, so Id and Description raise no change notifications of
        /// their own.
        /// </summary>
        public InvalidResultEntityComponentUIDataModel Model { get; private set; }

        public string Id
        {
            get { return Model?.Id; }
        }

        public string Description
        {
            get { return Model?.Description; }
        }
    }
}
