/*
 * Content page that only loads its XAML-defined layout.
 */
using Xamarin.Forms;

namespace Dratelor
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
		}
    }
}
