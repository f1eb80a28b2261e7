/*
 * Main window code-behind that restores and saves its position and size, handles the registration
 * check, and shows file-information dialogs. The constructor reads the stored geometry, keeps only
 * the coordinates that fall on a screen, and registers for ShowFileInformationDialog messages.
 * Loaded shows the registration dialog while notifications are paused; declining it shuts the
 * application down. Closing saves the geometry and may show the buy form. ContentRendered
 * broadcasts AllViewModelsInitialized.
 */
using System;
using System.ComponentModel;
using System.Windows;
using AbGui;
using AbGui.Controls.NotifyIcon;
using AbGui.NotifyIcon;
using AbSettings;
using AbSettingsKeeper;
using AbWpfRegistration;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Factories;
using FolderVisualizer.Utils;
using FolderEngine;

namespace FolderVisualizer.Forms
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : ShadowedWindow
	{
		public static MainWindow Instance { get; set; }
		public System.Windows.Controls.UserControl SpecialInfoUserControl { get; set; }
		/// <summary>
		/// Set only when the registration dialog returns false; it stops Closing from showing the
		/// buy form.
		/// </summary>
		bool closedBecauseDoesntWantToRegister = false;

		public MainWindow()
		{
			G.log("MainWindow constructor called after static initialization: " + (DateTime.Now - App.startupTime).TotalMilliseconds + "ms");
			Instance = this;
			InitializeComponent();
			// App.SetForegroundWindow finds the running window by this title.
			Title = G.S.ApplicationTitle;
			customWindowStyle1.MainWindow = this;
			// When no position is stored, both coordinates default to 10.
			var mainWindowPositionX = G.Sk.GetValue("Defaults.MainWindowPositionX", 10);
			var mainWindowPositionY = G.Sk.GetValue("Defaults.MainWindowPositionY", 10);

			var screenHasBeenFoundX = false;
			var screenHasBeenFoundY = false;
			var screenHelpers = ScreenHelper.AllScreens();
			// X and Y are matched independently against any screen. Example: stored X=2000, Y=100
			// with one 1920-wide screen at 0,0 leaves Left at its XAML value but sets Top to 100.
			foreach (var screen in screenHelpers)
			{
				if (screen.WorkingArea.Left <= mainWindowPositionX && mainWindowPositionX < screen.WorkingArea.Right)
				{
					screenHasBeenFoundX = true;
				}

				if (screen.WorkingArea.Top <= mainWindowPositionY && mainWindowPositionY < screen.WorkingArea.Bottom)
				{
					screenHasBeenFoundY = true;
				}
			}
			if (screenHasBeenFoundX) Left = mainWindowPositionX;
			if (screenHasBeenFoundY) Top = mainWindowPositionY;

			// -1 means no width is stored. A stored width at or below a non-zero MinWidth is
			// raised to it, so MinWidth 400 with a stored 300 gives 400.
			var mainWindowWidth = G.Sk.GetValue("Defaults.MainWindowWidth", -1);
			if (mainWindowWidth != -1)
			{
				if (MinWidth != 0 && mainWindowWidth <= MinWidth) mainWindowWidth = (int)MinWidth;
				Width = mainWindowWidth;
			}

			var mainWindowHeight = G.Sk.GetValue("Defaults.MainWindowHeight", -1);
			if (mainWindowHeight != -1)
			{
				if (MinHeight != 0 && mainWindowHeight <= MinHeight) mainWindowHeight = (int)MinHeight;
				Height = mainWindowHeight;
			}


			Mediator.Instance.Register(MediatorMessages.ShowFileInformationDialog, ShowFileInformationDialog);
		}

		private void ShowFileInformationDialog(object obj)
		{
			FileSystemItem item = obj as FileSystemItem;
			if (item == null) return;

			// No window opens when the factory has no control for the item; otherwise a modal
			// window owned by this one is shown.
			SpecialInfoUserControl = SpecialInfoFactory.GetSpecialInfoUserControl(item);
			if (SpecialInfoUserControl == null) return;

			var fileInformationWindow = new FileInformationWindow(SpecialInfoUserControl) { Owner = this };
			fileInformationWindow.ShowDialog();
		}

		private void m_window_Closing(object sender, CancelEventArgs e)
		{
			// Geometry is saved only while the window is visible and neither minimized nor
			// maximized. The size is saved only when it lies strictly between the minimum and the
			// primary working area; the position is always saved.
			if (WindowState != WindowState.Minimized && WindowState != WindowState.Maximized && Visibility == Visibility.Visible)
			{
				if ((int)Width < ScreenHelper.Primary.WorkingArea.Width && (int)Width > this.MinWidth)
					G.Sk.SetEntry("Defaults.MainWindowWidth", (int)this.Width);

				if ((int)Height < ScreenHelper.Primary.WorkingArea.Height && (int)Height > this.MinHeight)
					G.Sk.SetEntry("Defaults.MainWindowHeight", (int)this.Height);

				G.Sk.SetEntry("Defaults.MainWindowPositionX", (int)Left);
				G.Sk.SetEntry("Defaults.MainWindowPositionY", (int)Top);
			}


			// Pending or open balloons skip the buy form; the close is not cancelled.
			if (C.N.Queue.Count != 0 || (C.N != null && C.N.CustomBalloon != null && C.N.CustomBalloon.IsOpen))
			{
				return;
			}

			if (!closedBecauseDoesntWantToRegister)
			{
				var buyFormViewer = new BuyFormViewer { Owner = this };
				buyFormViewer.ShowDialog();
			}
		}

		private void m_window_Loaded(object sender, RoutedEventArgs e)
		{
			AppReady();
			G.log("MainWindow Loaded finished after calling Regscreen-Test after: " + (DateTime.Now - App.startupTime).TotalMilliseconds + "ms" + " (" + closedBecauseDoesntWantToRegister + ")");
		}

		private void AppReady()
		{
			// Notifications stay paused through the registration dialog and resume after either
			// outcome.
			C.N.PauseNotifications = true;

			var fOk = AbWpfRegistration.AbWpfRegistration.ShowRegistrationDialogIfNecessary(G.Language, G.Sk, G.Affiliate, G.S.AppName, true);
			if (!fOk)
			{
				closedBecauseDoesntWantToRegister = true;
				// Close raises Closing, where the flag set above skips the buy form.
				Application.Current.Shutdown();
				Close();
			}
			else if (AbWpfRegistration.AbWpfRegistration.NewlyRegistered)
			{
				var registrationSuccessfulPopup = new RegistrationSuccessfulPopup();
				C.N.Balloon(registrationSuccessfulPopup, 60000, System.Windows.Controls.Primitives.PopupAnimation.Slide, true);
			}

			C.N.PauseNotifications = false;
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// ContentRendered fires after the first render, so the broadcast goes out once the content
		/// is on screen.
		/// </summary>
		private void m_window_ContentRendered(object sender, System.EventArgs e)
		{
			Mediator.Instance.NotifyColleagues(MediatorMessages.AllViewModelsInitialized, null);
		}
	}
}
