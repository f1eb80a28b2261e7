/*
 * Shows a buy prompt with two localized options: clicking the yes option opens a purchase link and
 * closes the window, and clicking the no option only closes it. The German check decides whether
 * the person image from the XAML is replaced.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AbGui;
using AbSettings;

namespace FolderVisualizer
{
    /// <summary>
    /// Interaktionslogik für BuyFormViewer.xaml
    /// </summary>
    public partial class BuyFormViewer
    {
        public BuyFormViewer()
        {
            InitializeComponent();
            // Captions are set after InitializeComponent, because m_yes and m_no exist only once
            // the XAML has been loaded.
            m_yes.Title = C.L.Buy_YesTitle;
            m_yes.Info = C.L.Buy_YesText;
            m_no.Title = C.L.Buy_NoTitle;
            m_no.Info = C.L.Buy_NoText;

            if (FolderVisualizer.Language.IsGermanStatic())
            {
                // BeginInit and EndInit bracket the UriSource assignment, so the bitmap loads once
                // with its final source.
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = new System.Uri("pack://application:,,,/AbGui;component/Images/zalrotra_v2.png");
                bitmapImage.EndInit();
                imagePerson.Source = bitmapImage;
            }
        }

        private void m_yes_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // BuyLink_de is opened whatever the language is, and then the window closes.
            Helper.CreateProcess(G.S.BuyLink_de);
            Close();
        }

        private void m_no_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
