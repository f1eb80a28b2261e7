using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using AbGui;
using FolderVisualizer.MVVMHelper;

namespace FolderVisualizer
{
    /// <summary>
    /// Interaktionslogik für CustomWindowStyle.xaml
    /// </summary>
    [Localizability(LocalizationCategory.Ignore)]
    [ContentProperty("Children")]
    public partial class CustomWindowStyle : UserControl
    {
        private ShadowedWindow m_mainWindow;

        /// <summary>
        /// Serves as the content property, so child elements written in XAML are placed in the
        /// inner grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIElementCollection Children => m_grid.Children;

        public ICommand ShowSettingsCommand { get; set; }

        /// <summary>
        /// These fixed false values are exposed for binding, since the DataContext is this control.
        /// </summary>
        public bool HasCloseBox => false;

        public bool HasMinimizeBox => false;

        public bool HasMinimizeMaximizeBox => false;

        /// <summary>
        /// Can be assigned only once; a second assignment throws. The setter enables resizing,
        /// makes m_move the drag area and removes the standard window chrome.
        /// </summary>
        public AbGui.ShadowedWindow MainWindow
        {
          get
          {
            return m_mainWindow;
          }
          set
          {
            if (m_mainWindow != null)
              throw new Exception();
            m_mainWindow = value;
            m_mainWindow.InitiResizer();
            m_mainWindow.WindowMoveElement = m_move;
            m_mainWindow.WindowStyle = WindowStyle.None;
            m_title.Text = m_mainWindow.Title;
            m_title_year.Text = "7";
            // check runs on every activation and also while the title area is dragged.
            m_mainWindow.Activated += (sender, args) => check();
            check();
          }
        }

        public CustomWindowStyle()
        {
            InitializeComponent();
            // Binds this control's own properties and commands in its XAML.
            DataContext = this;
            ShowSettingsCommand = new RelayCommand(ShowSettings);
        }

        private void ShowSettings(object obj)
        {
            // The settings dialog is modal and owned by the main window, so it stays above that
            // window.
            var view = new SettingsView()
            {
                Owner = Application.Current.MainWindow
            };
            view.ShowDialog();
        }

        private void check()
        {
        }

        private void MinimizeButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void CloseButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void m_minMaxBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void m_move_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                check();
        }

        private void m_move_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click on the move area is forwarded to the maximize handler.
            if (e.ClickCount != 2)
                return;
            m_minMaxBox_MouseDown(sender, e);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            m_mainWindow.Close();
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            m_mainWindow.WindowState = WindowState.Minimized;
        }
    }
}
