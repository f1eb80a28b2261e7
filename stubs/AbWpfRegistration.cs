// Stand-in for the maker's library AbWpfRegistration. The registration service is not here, so the
// check always answers "not registered"; nothing passes it.
using System.Windows.Controls;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbWpfRegistration
{
	public static class AbWpfRegistration
	{
		public static bool NewlyRegistered { get; private set; }

		public static bool ShowRegistrationDialogIfNecessary(LanguageInfo language, SettingsKeeper settingsKeeper, string affiliate, string appName, bool showDialog)
		{
			NewlyRegistered = false;
			return false;
		}
	}

	public class RegistrationSuccessfulPopup : UserControl
	{
		public RegistrationSuccessfulPopup()
		{
			Content = new TextBlock { Text = "Registration successful.", Margin = new System.Windows.Thickness(10) };
		}
	}
}
