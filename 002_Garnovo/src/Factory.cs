/*
 * Static access point for shared objects. The main view model and the view service are created on
 * first access and reused after that. Each read of GarnovoContext builds a new context for the
 * "GarnovoModel" entity model.
 */
using GalaSoft.MvvmLight.Threading;
using Garnovo.ViewModel;
using GarnovoCommon;
using AldeNia;

namespace Garnovo
{
    public class Factory
    {
        private static MainViewModel _mainViewModel;
        private const string _entityModelName = "GarnovoModel";
        private static IViewService _viewService;

        public static MainViewModel MainViewModel
        {
            get { return _mainViewModel ?? (_mainViewModel = new MainViewModel()); }
        }

        public static IViewService ViewService
        {
            get { return _viewService ?? (_viewService = new ViewService()); }
        }

        public static GarnovoContext GarnovoContext
        {
            get
            {
                // A fresh context on every read, so callers never share one instance.
                return new GarnovoContext(MagParameters.Instance.GetEntityModelConnectionString(_entityModelName));
            }
        }
    }
}
