/*
 * A user control that shows software-update progress from percent-change events on the shared
 * MainWindow.pub publisher. When the progress bar loads, it shows the current
 * MainWindow.m_progressPercentage and subscribes. Page_Unloaded unsubscribes. Percent events may
 * arrive on a non-UI thread, so the value is stored and the bar update is posted to the
 * dispatcher. State events are only logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace MillenniumPCGUI.View
{
    public partial class SwUpdateProgressView : UserControl
    {
        /// <summary>
        /// Static, so all instances share it. The posted lambda reads it when it runs, so two
        /// events arriving before the dispatcher runs both show the later value.
        /// </summary>
        static int percent = 0;        
                
        public SwUpdateProgressView()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(Page_Loaded);
            this.Unloaded += new RoutedEventHandler(Page_Unloaded);
        }

        private void HandlePercentChgEvent(object sender, IntValueEventArgs e)
        {
            percent = e.Val;
            Debug.WriteLine("Received percent change event: {0}", percent);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                updateProgressBar(percent);
            }
            ));
        }

        private void HandleStateChgEvent(object sender, IntValueEventArgs e)
        {
            Debug.WriteLine("Received state change event: {0}", e.Val);
        }


        private void Page_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Size the TextBlock controls  
            // to the width of the parent. 
            this.textBlock1.Width = this.ActualWidth;
            this.textBlock2.Width = this.ActualWidth;
        }

        /// <summary>
        /// Leaves the long-lived publisher; progressBar_Loaded subscribes again if the view is
        /// shown again.
        /// </summary>
        private void Page_Unloaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            MainWindow.pub.RaisePercentChangeEvent -= HandlePercentChgEvent;
            MainWindow.pub.RaiseStateChangeEvent -= HandleStateChgEvent;
        }

        private void updateProgressBar(int percent)
        {
            // Values above 100 are dropped, so the label and bar keep their last shown value; 101
            // changes nothing.
            if (percent > 100) return;
            this.progressVal.Content = percent.ToString() + "%";
            this.progressBar.Value = percent;
        }

        private void progressBar_Loaded(object sender, RoutedEventArgs e)
        {
            updateProgressBar(MainWindow.m_progressPercentage);
            // The current value is shown before subscribing, so the bar starts from the known
            // percentage and not from zero.
            MainWindow.pub.RaisePercentChangeEvent += new EventHandler<IntValueEventArgs>(HandlePercentChgEvent);
            MainWindow.pub.RaiseStateChangeEvent += new EventHandler<IntValueEventArgs>(HandleStateChgEvent);
        }
    }
}
