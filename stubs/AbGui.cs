// Stand-in for the maker's library AbGui: the frameless window, process start, the buy dialog's
// answer button and the converter setting that the texts name.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AbGui
{
	public class ShadowedWindow : Window
	{
		private UIElement _windowMoveElement;

		/// <summary>
		/// Dragging this element with the left button moves the window.
		/// </summary>
		public UIElement WindowMoveElement
		{
			get { return _windowMoveElement; }
			set
			{
				if (_windowMoveElement != null) _windowMoveElement.MouseLeftButtonDown -= MoveWindow;
				_windowMoveElement = value;
				if (_windowMoveElement != null) _windowMoveElement.MouseLeftButtonDown += MoveWindow;
			}
		}

		/// <summary>
		/// A window without chrome gets its size from the resize grip.
		/// </summary>
		public void InitiResizer()
		{
			ResizeMode = ResizeMode.CanResizeWithGrip;
		}

		private void MoveWindow(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount == 1) DragMove();
		}
	}

	public static class Helper
	{
		/// <summary>
		/// Opens a link or starts a program through the shell.
		/// </summary>
		public static void CreateProcess(string fileNameOrLink)
		{
			Process.Start(new ProcessStartInfo(fileNameOrLink) { UseShellExecute = true });
		}
	}

	/// <summary>
	/// A clickable answer with a bold title and an explaining line below it.
	/// </summary>
	public class AnswerButton : Border
	{
		private readonly TextBlock _title = new TextBlock { FontWeight = FontWeights.Bold, FontSize = 16 };
		private readonly TextBlock _info = new TextBlock { TextWrapping = TextWrapping.Wrap };

		public AnswerButton()
		{
			Cursor = Cursors.Hand;
			Padding = new Thickness(10);
			BorderThickness = new Thickness(1);
			BorderBrush = Brushes.Gray;
			Background = Brushes.WhiteSmoke;
			var panel = new StackPanel();
			panel.Children.Add(_title);
			panel.Children.Add(_info);
			Child = panel;
		}

		public string Title
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public string Info
		{
			get { return _info.Text; }
			set { _info.Text = value; }
		}
	}
}

namespace AbGui.Converters
{
	/// <summary>
	/// Only the setting the program makes: which class holds the texts. It names no WPF type, so
	/// code that touches it also loads where WPF is missing.
	/// </summary>
	public static class StringToLocalizedStringFormatConverter
	{
		public static Type DefaultLanguageTypeToApplyToConversions { get; set; }
	}
}
