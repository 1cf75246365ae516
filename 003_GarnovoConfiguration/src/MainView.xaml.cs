using System.Windows;

namespace GarnovoConfiguration
{
	/// <summary>
	/// Okno konfiguracji; cała logika jest w MainViewModel.
	/// </summary>
	public partial class MainView : Window
	{
		public MainView()
		{
			InitializeComponent();
		}
	}
}
