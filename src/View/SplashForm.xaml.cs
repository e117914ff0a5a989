/*
 * A splash window that shows a fixed background image and the caller's text, then closes itself
 * after about two seconds. The constructor calls AsynchronousExit. That method shows the window
 * without blocking and starts a worker that only sleeps. The worker's completion closes the window
 * on the UI thread, so callers neither show nor close it.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace MillenniumPCGUI.View
{
    /// <summary>
    /// Interaction logic for SplashForm.xaml
    /// </summary>
    public partial class SplashForm : Window
    {
        public SplashForm(String textToDisplay)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri("MainShell_Images/SplashScreenBackground.png", UriKind.Relative);
            bi.EndInit();
            this.splashScreenImage.Source = bi;
            this.splashLabel.Text = textToDisplay;
            AsynchronousExit();
        }

        public void AsynchronousExit()
        {
            // Show is not modal, so the constructor returns while the worker sleeps.
            this.Show();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(2000);     // Two second minimum display time
        }
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Close();
        }
    }
}
