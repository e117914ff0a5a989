using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MillenniumPCGUI.Common;
using System.Collections;

namespace MillenniumPCGUI.View
{
    #region Class DiagnosticsView

    public partial class DiagnosticsView : UserControl
    {
        /// <summary>
        /// Enum DiagnosticsTabs - Enum for populating diagnostic view tabs
        /// </summary>
        public enum DiagnosticsTabs
        {
            /// <summary>
            /// The diagnostics
            /// </summary>
            DIAGNOSTICS,
            /// <summary>
            /// The logging
            /// </summary>
            LOGGING
        }

        /// <summary>
        /// Pulls the file debug.
        /// </summary>
        /// <param name="strFileName">Name of the string file.</param>
        /// <returns>System.Int32.</returns>
        [DllImport("MillenniumBackEndDLL.dll", CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi, EntryPoint = "pullFileDebug")]
        static extern int pullFileDebug(string strFileName);

        /// <summary>
        /// DLL to write the debug logs
        /// </summary>
        /// <returns>System.Int32.</returns>
        [DllImport("MillenniumBackEndDLL.dll", CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi, EntryPoint = "WriteDebugLogs")]
        static extern int WriteDebugLogs();

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsView"/> class.
        /// </summary>
        public DiagnosticsView()
        {
            InitializeComponent();
            Loaded += Page_Loaded;
        }

        /// <summary>
        /// Selects the tab.
        /// </summary>
        /// <param name="tabName">Name of the tab.</param>
        private void SelectTab(DiagnosticsTabs tabName)
        {
            var bc = new BrushConverter();

            // Both colours come from string constants parsed by BrushConverter; an unparsable
            // value makes ConvertFrom throw.
            var activeForeground = (Brush)bc.ConvertFrom(Constants.MENU_ACTIVE_FOREGROUND);
            
            var inactiveForeground = (Brush)bc.ConvertFrom(Constants.MENU_INACTIVE_FOREGROUND);
            
            // Disabled menu items keep their current foreground; only enabled ones are reset
            // before the active one is highlighted.
            if (mnu_Diagnostics.IsEnabled)
            {
                mnu_Diagnostics.Foreground = inactiveForeground;
            }
            
            if (mnu_Logging.IsEnabled)
            {
                mnu_Logging.Foreground = inactiveForeground;
            }

            switch (tabName)
            {
                case DiagnosticsTabs.DIAGNOSTICS:
                    tabDiagnostics.IsSelected = true;
                    mnu_Diagnostics.Foreground = activeForeground;
                    grdDiagnosticsButtons.Visibility = Visibility.Visible;
                    // Each switch to the diagnostics tab, including the first load, fetches a new
                    // report from the device.
                    RetrieveDiagnostics();
                    break;

                case DiagnosticsTabs.LOGGING:
                    tabLogging.IsSelected = true;
                    mnu_Logging.Foreground = activeForeground;
                    // Hidden keeps the button row's space reserved, so the layout does not shift
                    // between tabs.
                    grdDiagnosticsButtons.Visibility = Visibility.Hidden;
                    break;

                default:
                    // Only reachable for a value outside the enum; it falls back to the
                    // diagnostics tab.
                    SelectTab(DiagnosticsTabs.DIAGNOSTICS);
                    break;
            }
        }
        // <summary>
       // Page_Loaded
       // </summary>
       // <param name="sender">The sender</param>
       // <param name="e">The RoutedEventArgs</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            SelectTab(DiagnosticsTabs.DIAGNOSTICS);
        }

        /// <summary>
        /// Retrieves the diagnostics.
        /// </summary>
        public void RetrieveDiagnostics()
        {
            BackgroundWorker diagXMLWorker;
            var tempfile = Constants.FILE_DIAGNOSTICS;
            var pullDebugResult = -1;
            // Only one device operation at a time; when another is running the request is silently
            // dropped.
            if (MainWindow.IsBusyWithDeviceFunc())
            {
                return;
            }
            
            tempfile = Path.Combine(MainWindow.APPDATA_DIRECTORY, tempfile);
            try
            {
                // The report is written by the native call into the app data directory, so without
                // write access there is nothing to read back.
                if (!CommonFunctions.HasWritePermissionOnDir(MainWindow.APPDATA_DIRECTORY))
                {
                    DisplayMessage.Show("Error_WRITE_PERMISSION_FAIL");
                    return;
                }

                diagXMLWorker = new BackgroundWorker();
                
                diagXMLWorker.DoWork += (o, ea) =>
                {
                    pullDebugResult = pullFileDebug(tempfile);
                };
            
                // RunWorkerCompleted runs on the UI thread, so controls can be updated here.
                diagXMLWorker.RunWorkerCompleted += (o, ea) =>
                {
                    MainWindow.busy_Device_Operation = false;
                    busyDiagnostics.IsBusy = false;
                    btn_Refresh.IsEnabled = true;
                    // 0 means the file was written, 1 means the device reported a failure, and any
                    // other value, including the initial -1 when DoWork throws, is treated as not
                    // connected.
                    switch (pullDebugResult)
                    {
                        case 0:
                            try
                            {
                               // A malformed report only shows an error; Copy is still enabled and
                               // the temp file is still deleted afterwards.
                               ParseDiagXML(tempfile);
                            }
                            catch (Exception)
                            {
                                DisplayMessage.Show("Error_INVALID_DIAGNOSTICS");
                            }
                            btn_Copy.IsEnabled = true;
                            File.Delete(tempfile);
                            break;
                        case 1:
                            btn_Copy.IsEnabled = false;
                            diagnosticContentText.TextAlignment = TextAlignment.Center;
                            // The leading newlines push the centred message down the read-only box
                            // as vertical padding.
                            diagnosticContentText.Text = "\n\n\n\n\n\n\n\n\n\n\n\n\n\n" + DisplayMessage.FetchResourceString("Error_DIAGNOSTICS_FAILED");
                            break;
                        default:
                            btn_Copy.IsEnabled = false;
                            diagnosticContentText.TextAlignment = TextAlignment.Center;
                            diagnosticContentText.Text = "\n\n\n\n\n\n\n\n\n\n\n\n\n\n" + DisplayMessage.FetchResourceString("Error_DEVICE_NOT_CONNECTED");
                            break;
                    }
                };

                // The busy overlay and a disabled Refresh stop a second request while this one
                // runs; the completed handler undoes both.
                busyDiagnostics.IsBusy = true;
                btn_Refresh.IsEnabled = false;
                // The busy flag is set before the worker starts, so IsBusyWithDeviceFunc already
                // sees it before DoWork runs.
                MainWindow.busy_Device_Operation = true;
                diagXMLWorker.RunWorkerAsync();
            }
            catch
            {
                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        // Generates diagnostics info
        private void ParseDiagXML(string fileName)
        {
            var parseUtl = new ParseUtl(fileName);
            
            parseUtl.ParseDocument(Constants.CONFIG_XML_ROOT, string.Empty);
            
            OrderedDictionary parsedValues = parseUtl.getParsedOd();
  
            // Keys are "section:field"; the device type is read from the root section to title the
            // tab.
            tabHeaderText.Text = (string)parsedValues[Constants.CONFIG_XML_ROOT + ":" + Constants.CONFIG_ROOT_DEVICETYPE];
            var diagInfo = "";
            var key = string.Empty;
            // An OrderedDictionary keeps document order, so a section header is written only when
            // the section changes, e.g. "A:x","A:y","B:z" gives A, x, y, then B, z.
            foreach (DictionaryEntry de in parsedValues)
            {
                var keys = de.Key.ToString().Split(':');
                if(!keys[0].Equals(key))
                {
                    diagInfo += keys[0] + Environment.NewLine;
                    key = keys[0];
                } 
                // Every key needs a colon; a key without one makes keys[1] throw, which the caller
                // reports as an invalid report.
                diagInfo += "\t\t" + keys[1] + " : " + de.Value + Environment.NewLine;
            }
            diagnosticContentText.Text = diagInfo;
            diagnosticContentText.TextAlignment = TextAlignment.Left;
        }

        /// <summary>
        /// Handles the Click event of the BtnRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RetrieveDiagnostics();
        }

        /// <summary>
        /// Handles the Click event of the BtnCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ClickCopy(object sender, RoutedEventArgs e)
        {
            // Copy only when there is text; Clipboard.SetText can throw if another process holds
            // the clipboard, and that failure is only logged.
            if (!CommonFunctions.IsEmptyString(diagnosticContentText.Text))
            {
                try
                {
                   
                  
                    Clipboard.SetText(diagnosticContentText.Text);
                    DisplayMessage.Show("Message_COPY_SUCCESS");
                    
                }
                catch
                {
                    Debug.WriteLine("Diagnostics : Failed to copy diag info");
                }
            }
            else
            {
                DisplayMessage.Show("Error_NO_TEXT");
            }
        }

        /// <summary>
        /// Handles the context menu show event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void cMenuShow(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Handles the Click event of the btnStartLogging control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void btn_StartLogging_Click(object sender, RoutedEventArgs e)
        {
            BackgroundWorker loggingWorker;
            var loggingResult = -1;
            if (MainWindow.IsBusyWithDeviceFunc())
            {
                return;
            }
            try
            {
                loggingWorker = new BackgroundWorker();
               
                loggingWorker.DoWork += (o, ea) =>
                    {
                        loggingResult = WriteDebugLogs();
                    };
                
                loggingWorker.RunWorkerCompleted += (o, ea) =>
                    {
                        MainWindow.busy_Device_Operation = false;
                        busyLogging.IsBusy = false;
                        btn_StartLogging.IsEnabled = true;
                        // Negative results are treated as no device; 0 is success and any positive
                        // value is a logging failure shown with its code.
                        if (loggingResult >= 0)
                        {
                            switch (loggingResult)
                            {
                                case 0:
                                    DisplayMessage.Show("Error_LOG_SUCCESS", "", MessageBoxButton.OK,
                                                        MessageBoxImage.Asterisk);
                                    break;
                                default:
                                    DisplayMessage.Show("Error_LOG_FAILURE", loggingResult);
                                    break;
                            }
                        }
                        else
                        {
                            DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", loggingResult);
                        }
                    };

                busyLogging.IsBusy = true;
                btn_StartLogging.IsEnabled = false;
                MainWindow.busy_Device_Operation = true;
                loggingWorker.RunWorkerAsync();
            }
            catch
            {
                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED");
            }
        }
      
        /// <summary>
        /// Handles the Click event of the mnuLogging control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void mnuLogging_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(DiagnosticsTabs.LOGGING);
        }


        /// <summary>
        /// Handles the Click event of the mnuDiagnostics control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void mnuDiagnostics_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(DiagnosticsTabs.DIAGNOSTICS);
        }
        /// <summary>
        /// TextBlocks the size changed.
        /// </summary>
        /// <param name="sender">The text block.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs" /> instance containing the event data.</param>
        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var maxHeight = 35.0;
            var t = (TextBlock)sender;
            if (t.ActualHeight > maxHeight)
            {
                var ratio = Math.Sqrt(maxHeight / t.ActualHeight);
                // Scales the font by the square root of the height ratio because text area grows
                // roughly with the square of font size, e.g. a height of 70 gives sqrt(0.5) ≈ 0.71
                // and 20pt becomes 14pt; the resize fires this handler again until the height is
                // at most 35.
                t.FontSize = Math.Floor(t.FontSize * ratio);
            }
        }
    }

    #endregion Class DiagnosticsView
}
