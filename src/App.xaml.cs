/*
 * Starts the application, keeps its settings and shutdown in order, and offers update checks. The
 * static constructor copies each string setting default from the FolderVisualizer settings onto
 * the same-named AbSettings property by reflection, and puts the rest in G.S_OtherSettings.
 * Startup parses the command line, routes unhandled exceptions from three sources to C.ReportBug,
 * and runs InitApp. InitApp starts an AbApiCall in the background, checks that AppName and
 * AppVersion are set, fills title defaults, records the first install date, and ends with the
 * single-instance check. On exit the mutex is released, C.N is hidden and disposed, and the
 * process is killed after half a second.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using AbApi;
using AbCommons.Collections;
using AbCommons.Enums;
using AbGui;
using FolderVisualizer.MVVMHelper;
using AbGui.Controls.NotifyIcon;
using AbGui.NotifyIcon;
using AbSettings;
using AbSettings.Properties;
using AbSettingsKeeper;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Utils;

namespace FolderVisualizer
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		/// <summary>
		/// ReleaseMyMutex acts on this only when it is non-null.
		/// </summary>
		private static Mutex s_mutex = null;

		/// <summary>
		/// Static field initializers run before the static constructor body, so elapsed times
		/// logged in App and MainWindow include the settings copy.
		/// </summary>
		public static DateTime startupTime = DateTime.Now;

		static App()
		{
			try
			{
				// Entries that are not a SettingsProperty, or whose type is not string, are
				// skipped.
				foreach (var property in FolderVisualizer.Properties.Settings.Default.Properties)
				{
					var settingsProperty = property as SettingsProperty;
					if (settingsProperty == null) continue;

					if (settingsProperty.PropertyType != typeof(string)) continue;
					// Example: a string setting Foo that also exists as a public property on
					// AbSettings.Properties.Settings gets its default through SetValue; if no such
					// property exists, Foo and its default go to G.S_OtherSettings.
					var prop = typeof(AbSettings.Properties.Settings).GetProperty(settingsProperty.Name);
					if (prop != null)
					{
						prop.SetValue(AbSettings.Properties.Settings.Default, settingsProperty.DefaultValue, null);
					}
					else
					{
						G.S_OtherSettings.Add(settingsProperty.Name, settingsProperty.DefaultValue as string);
					}
				}


				// This is reached only when the loop completes without throwing.
				G.LicenseType = LicenseTypeEnum.PowerUser;
			}
			catch (NullReferenceException exception)
			{
				// Only NullReferenceException is caught here; any other exception leaves the
				// static constructor and surfaces as a TypeInitializationException.
				G.log("Something is WRONG. Do you have the project AbCore.AbSettings referenced in your project?");
				G.log(exception.Message);
				G.log(exception.StackTrace);
			}
		}

		/// <summary>
		/// InitApp uses this only after AppName has been checked as non-empty, so each app name
		/// gets its own mutex name.
		/// </summary>
		private static string MUTEXNAME
		{
			get { return "Obrotia." + G.S.AppName; }
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// The parsed arguments stay in the static CommandLineParameters for other code to
			// read.
			CommandLineParameters = DictionaryHelper.CommandLineArgsToDictionary(e.Args, new List<string> { "pathtoscan" });
			Instance = this;
			// FindResource throws if the key is missing, and the cast throws if the resource has
			// another type.
			var scheduler = (NotificationScheduler)FindResource("NotifyIcon");
			var language = (Language)FindResource("static_language");
			G.log(language.Beispiel + scheduler.IsInitialized);


			// Exceptions on any thread, on the WPF dispatcher and on the Windows Forms message
			// loop all reach C.ReportBug.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Dispatcher.UnhandledException += Dispatcher_UnhandledException;
			System.Windows.Forms.Application.ThreadException += Application_ThreadException;

			// TotalMilliseconds is the whole span, so a startup of 1.25 s logs "1250ms".
			G.log("Static initialization took: " + (DateTime.Now - startupTime).TotalMilliseconds + "ms");

			InitApp();
		}

		public static Dictionary<string, string> CommandLineParameters;
		public static App Instance { get; private set; }

		public void InitApp()
		{
			// The task is not awaited, and exceptions are logged inside it, so the task does not
			// fault; the timing logged next is taken once the task is queued, not when Call
			// returns.
			Task.Factory.StartNew(() =>
			{
				try
				{
					var abApiCall = new AbApiCall();
					abApiCall.Call();
				}
				catch (Exception exception)
				{
					G.log(exception);
				}

			});
			G.log("AbAPICall initialization finished after: " + (DateTime.Now - startupTime).TotalMilliseconds + "ms");
			G.log(G.Language.GetEntry("AbCore.AbUpdater.MessageConnect"));

			if (string.IsNullOrEmpty(G.S.AppName))
				throw new ApplicationException("Settings.AppName may not be empty");

			if (string.IsNullOrEmpty(G.S.AppVersion))
				throw new ApplicationException("Settings.AppVersion may not be empty");

			// Empty values fall back to AppName; SetForegroundWindow() searches for windows by
			// ApplicationTitle.
			if (string.IsNullOrEmpty(G.S.ApplicationTitle)) G.S.ApplicationTitle = G.S.AppName;

			if (string.IsNullOrEmpty(G.S.UpdateAppName)) G.S.UpdateAppName = G.S.AppName;

			G.log("Logging initialize");

			// The install date is written only while the stored flag is missing or true;
			// SettingKeyIsVeryFirstTimeInstall is then set to false, so it is written once.
			var isVeryFirstInstall = G.Sk.GetValue("SettingKeyIsVeryFirstTimeInstall", true);
			if (isVeryFirstInstall)
			{
				G.Sk.SetEntry("SettingKeyVeryFirstTimeInstallDate", DateTime.Now);
				G.Sk.SetEntry("SettingKeyIsVeryFirstTimeInstall", false);
			}

			// The single-instance check runs last, after all settings have been checked and
			// filled.
			WpfSingleInstance.Make(MUTEXNAME, this);
		}

		/// <summary>
		/// Passing false means the IgnoreNotification.Version entries are removed when no update is
		/// found.
		/// </summary>
		public static void CheckForUpdatesRemovingIgnoreEntries()
		{
			CheckForUpdates(false);
		}

		public static void CheckForUpdates(bool duringStartup = false)
		{
			Task.Factory.StartNew(() =>
			{
				try
				{
					var abApiCall = new AbApiCall();
					// The handler is attached before Call, so it is in place whenever
					// ApiCallFinished is raised.
					abApiCall.ApiCallFinished += (a, args) =>
					{
						if (abApiCall.updateWasFound) return; //do not fire not-found balloon
						if (!duringStartup)
						{
							// remove all IgnoreNotification.Version Entries, so we can see a no updates found
							foreach (var settingEntry in G.Sk.GetEntriesThatStartWith("IgnoreNotification.Version"))
							{
								G.Sk.RemoveEntry(settingEntry);
							}
						}

						// The handler runs on whatever thread raises the event, so the popup is
						// built on the UI dispatcher, where WPF controls must be created.
						Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
						{
							var defaultNotificationPopup = new DefaultNotificationPopup();
							var model = new BalloonModel();
							model.Text = C.L.NoUpdateFound;
							model.ButtonText = C.L.MsgBox_OK;
							model.UniqueIgnoreKey = "Default.NoUpdatesFoundIgnoreKey";
							model.ButtonCommand = new RelayCommand(o => NotificationScheduler.Instance.CloseBalloon());
							model.IgnoreButtonCommand = new RelayCommand(o => model.IgnoreThisBalloonInTheFuture());

							defaultNotificationPopup.DataContext = model;
							C.N.Balloon(defaultNotificationPopup, 20000, PopupAnimation.Slide);
						}));
					};
					abApiCall.Call();
				}
				catch (Exception exception)
				{
					G.log(exception);
				}
			});
		}

		public static bool SetForegroundWindow(Window window)
		{
			// WindowInteropHelper.Handle is IntPtr.Zero until the window's native handle has been
			// created.
			return SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(window).Handle);
		}

		[DllImport("user32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		public extern static bool SetForegroundWindow(IntPtr hwnd);

		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		public static bool SetForegroundWindow()
		{
			// With a null class name, FindWindow matches a top-level window whose title equals the
			// text exactly, and returns IntPtr.Zero when none matches.
			var foundWindow = FindWindow(null, G.S.ApplicationTitle);
			if (foundWindow == IntPtr.Zero)
			{
				foundWindow = FindWindow(null, G.S.ApplicationTitle);
			}

			return SetForegroundWindow(foundWindow);
		}

		private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Setting Handled keeps the application running; the sleep blocks the UI thread for
			// 2000 ms before the report.
			e.Handled = true;
			System.Threading.Thread.Sleep(2000);
			C.ReportBug(e.Exception);
		}

		private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			C.ReportBug(e.Exception);
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			C.ReportBug((Exception)e.ExceptionObject);
		}

		internal static void ReleaseMyMutex()
		{
			// ReleaseMutex throws when the calling thread does not own the mutex; that exception
			// is swallowed here.
			try
			{
				if (s_mutex != null)
				{
					s_mutex.ReleaseMutex();
				}
			}
			catch (Exception)
			{
			}
		}

		private void Application_Exit(object sender, ExitEventArgs e)
		{
			ForceQuitNow();
		}

		private void ForceQuitNow()
		{
			ReleaseMyMutex();
			G.log("Exit");
			try
			{
				if (C.N != null)
				{
					C.N.Visibility = Visibility.Hidden;
					C.N.Dispose();
				}

				// The task is not awaited; Kill ends the process whether or not the rest of
				// shutdown has finished.
				Task.Factory.StartNew(() =>
				{
					//wait some time, because there could happen something while Application.current.exit()
					Thread.Sleep(500);
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				});

			}
			catch
			{
				// ignored
			}
		}
	}
}
