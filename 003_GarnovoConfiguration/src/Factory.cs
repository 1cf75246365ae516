/*
 * Lazily creates one shared main view model and one view service, and builds a new database
 * context from a named connection string on every read.
 */
using GarnovoConfiguration.Model;
using GarnovoConfiguration.ViewModel;
using AldeNia;

namespace GarnovoConfiguration
{
	public class Factory
	{
		private const string _entityModelName = "GarnovoModel";

		private static MainViewModel _mainViewModel;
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
			// Each read creates a separate context; MainViewModel hands the one it receives to its
			// CommonDataProvider.
			get { return new GarnovoContext(MagParameters.Instance.GetEntityModelConnectionString(_entityModelName)); }
		}
	}
}
