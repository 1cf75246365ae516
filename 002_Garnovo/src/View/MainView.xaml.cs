using System.Windows;

namespace Garnovo.View
{
    /// <summary>
    /// Main window: its Loaded and Closing events run the view model's Loaded and
    /// ClosingMinimalize commands.
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
            Loaded += (sender, args) => Factory.MainViewModel.Loaded.Execute(null);
            Closing += (sender, args) => Factory.MainViewModel.ClosingMinimalize.Execute(args);
        }
    }
}
