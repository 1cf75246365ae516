using System.Windows;

namespace GarnovoConfiguration
{
	/// <summary>
	/// Okno pomocy konfiguracji
	/// </summary>
	public partial class HelpView : Window
	{
		public HelpView()
		{
			InitializeComponent();
		}
	}
}
