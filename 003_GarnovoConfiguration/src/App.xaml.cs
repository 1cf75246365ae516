/*
 * Runs once before any App instance: initializes the dispatcher helper and makes every
 * FrameworkElement default to the current culture's language.
 */
using System.Windows;
using System.Globalization;
using System.Windows.Markup;
using GalaSoft.MvvmLight.Threading;
using GarnovoConfiguration;

namespace GarnovoConfiguration
{
	public partial class App : Application
	{
		static App()
		{
			DispatcherHelper.Initialize();
			// Without this override WPF formats bound dates and numbers as en-US whatever the
			// user's culture.
			FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
		}
	}
}
