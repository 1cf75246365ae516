// App.xaml.cs - logika na warstwie aplikacji
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using System.Globalization;
using System.Windows.Markup;
using GarnovoCommon.Model;
using Garnovo.Model;
using Garnovo.Model.Exceptions;

namespace Garnovo
{
    public partial class App : Application
    {
        /// <summary>
        /// Runs once before the first App instance, so these settings apply before any element
        /// exists.
        /// </summary>
        static App()
        {
            DispatcherHelper.Initialize();
            // By default WPF formats bound numbers and dates as en-US; this makes every element
            // use the current culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
            new FrameworkPropertyMetadata(
            XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        /// <summary>
        /// Inicjalizacja komponentów
        /// </summary>
        public App()
        {
           InitializeComponent();
        }
    }
}
