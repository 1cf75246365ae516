using System.Windows;

namespace GarnovoConfiguration
{
	/// <summary>
	/// Okno konfiguracji; cała logika jest w MainViewModel. Closing from the title bar runs its
	/// OnClose too, so the position is kept however the window closes.
	/// </summary>
	public partial class MainView : Window
	{
		public MainView()
		{
			InitializeComponent();
			Closing += (sender, args) => Factory.MainViewModel.OnClose();
		}
	}
}
