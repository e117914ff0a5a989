/*
 * The main window checks its app-data folder and required files when constructed, then on load
 * picks the UI language and font, asks the native back end for device status and opens the
 * software-update, configuration or utilities screen. A background thread then polls
 * GetDeviceStatus forever. It raises Publisher events when the connection, percentage or status
 * changes. It sets currentState from the status code through process_getStatus or
 * process_unconnected, which also choose the sleep before the next poll. When currentState differs
 * from previousState and the screen is not locked, the poller posts ChangeState to the UI
 * dispatcher, which rebuilds contentGrid and copies currentState into previousState.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MillenniumPCGUI.Common;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Media;
using System.Reflection;

namespace MillenniumPCGUI.View
{
    
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Number of failed polls tolerated after a restart status before process_unconnected gives
        /// up waiting. At REBOOT_RETRY each, six retries add 180 s to the first 60 s REBOOT sleep.
        /// </summary>
        public const int NUMBER_OF_RETRIES = 6;

        //  Window Variables
        public Style Hyperlink_OFFStyle;
        public Style Hyperlink_ONStyle;

        /// <summary>
        /// Every entry must exist in the working directory at startup or FileCheck reports it and
        /// exits.
        /// </summary>
        private string[] fileList = new string[4]
        {
                "MillenniumBackEndDLL.dll",
                "Xceed.Wpf.Toolkit.dll",
                Constants.FILE_DEFAULT_5100,
                Constants.FILE_DEFAULT_5500
        };

        public enum DeviceSelected
        {
            CX5100,
            CX5500
        };

        public enum ApplicationState
        {
            CONFIGURE_STATE = 0,
            UTILITIES_STATE,
            DIAGNOSTICS_STATE,
            SUPPORT_STATE,
            SOFTUPDATE_STATE
        };
        /// <summary>
        /// The poller writes currentState from the device status, and ChangeState builds that
        /// screen and copies it into previousState, so a difference between the two marks a pending
        /// switch.
        /// </summary>
        public ApplicationState currentState;
        public ApplicationState previousState;
        public static DeviceSelected currentDevice = DeviceSelected.CX5100;

        public static ConfigurationView configView;
        public FileStream Log;
        private Thread m_pollingThread;

        /// <summary>
        /// Poll intervals in milliseconds, returned by process_getStatus and process_unconnected
        /// and passed straight to Thread.Sleep.
        /// </summary>
        public enum sleepstates
        {
            /* status update sleep with varying conditions */
            REBOOT = 60000,
            REBOOT_RETRY = 30000,
            SOFTUPDATE = 1000,
            NORMAL = 10000,
            WAIT4CONNECT = 1000
        }
        /// <summary>
        /// Status codes reported by GetDeviceStatus. Values 9 and 13 have no name, so
        /// process_getStatus handles them in its default case.
        /// </summary>
        public enum UpdateStatus
        {
            UPDATE_STATUS_INTIALIZING = 0,
            UPDATE_STATUS_CONNECTING_TO_REPO = 1,
            UPDATE_STATUS_CHECKING_VERSION = 2,
            UPDATE_STATUS_DOWNLOADING = 3,
            UPDATE_STATUS_AUTHENTICATING = 4,
            UPDATE_STATUS_INSTALLING = 5,
            UPDATE_STATUS_CLEANUP = 6,
            UPDATE_STATUS_DONE = 7,
            UPDATE_STATUS_RESTARTING = 8,
            UPDATE_STATUS_SUCCESS_RESTART = 10,
            UPDATE_STATUS_FAILED_RESTART = 11,
            UPDATE_STATUS_FAILED_DOWNLOAD_AUTH_RESTART = 12,
            UPDATE_STATUS_SHOW_SPLASH = 14,
            UPDATE_STATUS_MAX = 15,
            UPDATE_STATUS_CONTINUE_RESTART = 16
        };

        /// <summary>
        /// Codes returned in the result argument; any value other than UPDATE_RESULT_NO_ERROR or
        /// 255 makes the poller show an error before switching screens.
        /// </summary>
        public enum UpdateError
        {
            UPDATE_RESULT_INIT = -1,
            UPDATE_RESULT_NO_ERROR = 0,
            UPDATE_RESULT_NO_UPDATE,
            UPDATE_ERROR_AUTH,
            UPDATE_ERROR_DOWNLOAD,
            UPDATE_ERROR_INSTALL,
            UPDATE_ERROR_INTERNAL,
            UPDATE_ERROR_NO_SW_KEY,
            UPDATE_ERROR_USB_NOT_COMPATIBLE,
            UPDATE_ERROR_UPDATE_BLOCKED,
            /// <summary>
            /// The value jumps to 16 here. The members before it count up from 0, so
            /// UPDATE_ERROR_UPDATE_BLOCKED is 8.
            /// </summary>
            ErrorUpdatingVersionDB = 16,
        };

        /// <summary>
        /// Holds only the folder name until the constructor joins it onto the user's application
        /// data folder.
        /// </summary>
        public static string APPDATA_DIRECTORY = Constants.DIRECTORY_APPDATA;
                                                
        public static string CURRENT_DIRECTORY = "";
        /// <summary>
        /// ChangeState exits the program if this is still false after PasswordDialog.GetPassword.
        /// The poller clears it on every disconnected poll, so the next ChangeState with a
        /// connected device asks again.
        /// </summary>
        public static bool ADMIN_PASSWORD_SET = false;
        public static string CURRENT_FILE = "";
        /// <summary>
        /// Makes ChangeState load the device's profile into the configuration view only the first
        /// time that screen is shown with a device connected.
        /// </summary>
        public static bool PROFILE_EDITOR_FIRST_TIME_SELECT = true;
        public static int m_progressPercentage = 0;
        /// <summary>
        /// These hold the last values the poller saw. -1 matches no named status, so the first
        /// successful poll that reports a named status raises a status event.
        /// </summary>
        public static int m_deviceStatus = -1;
        public static int m_systemModel = 0;
        /// <summary>
        /// While true, the poller still tracks the device but posts no screen switch.
        /// </summary>
        public static bool lock_screen = false;
        /// <summary>
        /// Read by IsBusyWithDeviceFunc. While true, ChangeState returns without changing anything.
        /// </summary>
        public static bool busy_Device_Operation = false;
        /// <summary>
        /// True when GetDeviceStatus returns nonzero. ChangeState and both IsModelType overloads
        /// read it.
        /// </summary>
        public static bool m_bIsDeviceDisconnected = false;
        public static int m_returnCode = 0;
        /// <summary>
        /// Set to NUMBER_OF_RETRIES by a restart status, counted down by process_unconnected and
        /// reset to zero by every successful poll.
        /// </summary>
        public static int m_retryCount = 0;
        /// <summary>
        /// Last connection state published through pub, so the connection event fires only when the
        /// state changes.
        /// </summary>
        public static bool m_preConnState = true;

        /* check device status */
        [DllImport("MillenniumBackEndDLL.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetDeviceStatus(out int status, out int percent, out int result, out int systemModel);

        /* Check device model */
        [DllImport("MillenniumBackEndDLL.dll", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        private static extern int getDeviceType();

        //device connection status
        public static Publisher pub = new Publisher();

        /// <summary>
        /// Resolves the app-data path and working directory before FileCheck needs them and merges
        /// the shared resource dictionary. Device queries wait for Loaded, where the measured
        /// window width is available.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Runs before FileCheck, so the folder it creates and tests lies under the user's
            // application data folder.
            APPDATA_DIRECTORY = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APPDATA_DIRECTORY);
            // FileCheck looks for each required file in this directory.
            CURRENT_DIRECTORY = Directory.GetCurrentDirectory();

            // Load default dictionary
            ResourceDictionary res = new ResourceDictionary();
            res.Source = new Uri("Common/Dictionary.xaml", UriKind.Relative);
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(res);
            // create appdata folder and check required files
            FileCheck();
            this.Loaded += Page_Loaded;
        }

        /// <summary>
        /// Lays out the header from the measured width and applies the language. It then reads the
        /// device status once to pick the first screen and only after that starts the poller.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs args)
        {
            Canvas.SetLeft(cydezo_logo, this.ActualWidth * 0.01);
            // Right-aligns the panel label 10 px from the window edge. For an 800 px window and a
            // 120 px label, it sits at 670.
            Canvas.SetLeft(CX5000_Control_Panel, this.ActualWidth - CX5000_Control_Panel.ActualWidth - 10);
            CX5000_Control_Panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            //Language
            this.ChangeUILanguage();


            //All the hyperlink OFF for the startup.
            Hyperlink_OFFStyle = (Style)System.Windows.Application.Current.Resources["Hyperlink_OFF"];
            // ChangeState needs both styles, so they must be loaded before its first call below.
            Hyperlink_ONStyle = (Style)System.Windows.Application.Current.Resources["Hyperlink_ON"];




            LayoutRoot.Width = this.ActualWidth;
            NAV_ELEMENTS.Width = this.ActualWidth;
            nav_blue_bar.Width = this.ActualWidth;
            contentGrid.Width = this.ActualWidth;

            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string Version_Number = String.Format(CultureInfo.InvariantCulture, " v{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
            // Read after ChangeUILanguage has loaded the language dictionary, so the title comes
            // out in the chosen language.
            Title = System.Windows.Application.Current.Resources["MainWindow_Title"].ToString() + "-" + Version_Number;

            /* get device status after gui starts up */
            int ret = GetDeviceStatus(out int status, out int percent, out int result, out m_systemModel);
            Debug.WriteLine("GetDeviceStatus Result: retVal=" + ret + " status=" + status + " percent=" + percent + " result=" + result + " model=" + m_systemModel);
            // A nonzero return means no device. m_preConnState starts equal to it, so the poller
            // raises a connection event only on a later change.
            m_bIsDeviceDisconnected = (ret != 0);
            // With a connection, the branch below treats any status from 1 to 254 as an update in
            // progress. 0 and 255 do not count.
            m_preConnState = m_bIsDeviceDisconnected;

            /* determine what window to show */
            if (!m_bIsDeviceDisconnected && (status > 0 && status < 255))
            {
                /* If device is already in softupdate mode, change gui to show softupdate screen */
                ChangeState(ApplicationState.SOFTUPDATE_STATE);
                previousState = ApplicationState.SOFTUPDATE_STATE;
            }
            else if (IsModelType() < 0)
            {
                /* If device connected but invalid model, show and load default value */
                configView = new ConfigurationView();
                // IsModelType is negative on a getDeviceType error or when disconnected, so this
                // branch also covers a missing device. Creating the view first lets ChangeState
                // reuse it and gives SwitchProfileTo a target.
                this.ChangeState(ApplicationState.CONFIGURE_STATE);
                configView.SwitchProfileTo(ConfigurationView.ProfileOptions.DEFAULT, "CX5100");
                SplashForm invalidwindow = new SplashForm(DisplayMessage.FetchResourceString("CX5100_LoadDefault"));
            }
            else
            {
                // Every remaining case opens on the utilities screen.
                ChangeState(ApplicationState.UTILITIES_STATE);
            }
            /* start status update polling backgroundwork */
            startPollingThread();
        }

        //-----------------------------------
        public void FileCheck()
        {
            // create main appdata folder if it does not exist
            if (!System.IO.Directory.Exists(APPDATA_DIRECTORY))
            {
                // A failed folder creation here, like a failed write test below, ends the process
                // with exit code -1 after showing a message.
                try
                {
                    System.IO.Directory.CreateDirectory(APPDATA_DIRECTORY);
                }
                catch
                {
                    DisplayMessage.Show("Error_WRITE_PERMISSION_FAIL");
                    System.Environment.Exit(-1);
                }
            }

            // check write privilege
            string fullpath;
            try
            {
                fullpath = System.IO.Path.Combine(APPDATA_DIRECTORY, "test");
                // Creating and disposing an empty file proves write access. The file stays in
                // place and is truncated on later runs.
                System.IO.File.Create(fullpath).Dispose();
            }
            catch
            {
                DisplayMessage.Show("Error_NO_APPDATA_ACCESS");
                System.Environment.Exit(-1);
            }
            


            // check if files exist
            string path;
            bool missingFile = false;
            foreach (string file in fileList)
            {
                path = System.IO.Path.Combine(CURRENT_DIRECTORY, file);
                if (!System.IO.File.Exists(path))
                {
                    DisplayMessage.Show(System.Windows.Application.Current.Resources["Error_MISSINGFILE"].ToString() + " : " + file, MessageBoxImage.Hand);
                    // Each missing file gives its own message; the program exits after the last.
                    missingFile = true;
                }
            }
            if (missingFile)
                System.Environment.Exit(-1);
        }

        /// <summary>
        /// A background thread, so the endless polling loop does not keep the process alive after
        /// the window closes.
        /// </summary>
        private void startPollingThread()
        {
            m_pollingThread = new Thread(getStatus);
            m_pollingThread.IsBackground = true;
            m_pollingThread.Start();
        }

        /// <summary>
        /// Runs forever on the polling thread. Each pass queries the device, raises change events,
        /// picks the next state and sleep, and posts any screen switch to the UI thread.
        /// </summary>
        private void getStatus()
        {
            int ret = 0, status, percent, result;

            /* start from normal configuration screen */
            previousState = ApplicationState.CONFIGURE_STATE;
            // Resets both to the configure screen, overwriting what Page_Loaded chose. A switch is
            // posted only once a status or the retry logic moves currentState elsewhere.
            currentState = ApplicationState.CONFIGURE_STATE;

            int sleepTimeInMs = 0;
            while (true)
            {
                // m_systemModel is refreshed on every poll, and that refreshed value is what
                // IsModelType reads.
                ret = GetDeviceStatus(out status, out percent, out result, out m_systemModel);
                Debug.WriteLine("GetDeviceStatus Result: retVal=" + ret + " status=" + status + " percent=" + percent + " result=" + result+ " model=" + m_systemModel);
                
                if (lock_screen)
                    Debug.WriteLine("Lock Scren " + lock_screen);

                /* update connection status */
                m_bIsDeviceDisconnected = (ret != 0);

                if (m_bIsDeviceDisconnected && ADMIN_PASSWORD_SET)
                {
                    ADMIN_PASSWORD_SET = false;
                    
                }
                /* raise event only if connection state changed */
                if (m_bIsDeviceDisconnected != MainWindow.m_preConnState)
                {
                    MainWindow.m_preConnState = m_bIsDeviceDisconnected;
                    Debug.WriteLine("Device connection Status Changed.");
                    //raise event
                    pub.RaiseConChgEvent(m_bIsDeviceDisconnected);
                }

                // Percent, status and result are only used when the call succeeded. On failure the
                // stored values keep their last readings.
                if (ret == 0)
                {
                    /* update percentage if changed */
                    if (m_progressPercentage != percent)
                    {
                        Debug.WriteLine("Percentage changed.");
                        //raise event
                        pub.RaisePctChgEvent(percent);
                        m_progressPercentage = percent;
                    }

                    /* update status if changed */
                    if (m_deviceStatus != status)
                    {
                        Debug.WriteLine("Status changed.");
                        //raise event
                        pub.RaiseStChgEvent(status);
                        m_deviceStatus = status;
                    }

                    // The result raises no event. It is kept only for the error check made before
                    // a screen switch.
                    if (m_returnCode != result)
                    {
                        Debug.WriteLine("Result changed.");
                        m_returnCode = result;

                    }

                    // Also sets currentState and clears the retry count. For example, status 3
                    // (downloading) selects the update screen and a 1000 ms sleep.
                    sleepTimeInMs = process_getStatus(status, percent, result);
                }
                else
                {
                    /* if exhausted all retries, finally allow switching to normal window */
                    sleepTimeInMs = process_unconnected();
                }

                // Switches go through the dispatcher because this is not the UI thread. If
                // ChangeState returns early during a busy device operation, previousState stays
                // unchanged and the next poll posts the switch again.
                if (currentState != previousState && !lock_screen)
                {
                    // Only UPDATE_RESULT_NO_ERROR and 255 need no message. The error is shown only
                    // while the device is still connected, and the screen changes after it.
                    if (m_returnCode != (int)UpdateError.UPDATE_RESULT_NO_ERROR
                        && m_returnCode != 255
                        && !m_bIsDeviceDisconnected)
                    {
                        /* Show error message if error detected from software update, then switch the screen */
                        this.contentGrid.Dispatcher.BeginInvoke(new Action(() => { DisplayMessage.Show("ERROR_SOFTUPDATE_ERRORFAIL", m_returnCode); ChangeState(currentState); }));
                    }
                    else
                    {
                        this.contentGrid.Dispatcher.BeginInvoke(new Action(() => ChangeState(currentState)));
                    }
                }

                Debug.WriteLine("sleep " + sleepTimeInMs + "ms");
                // The interval depends on the branch taken: 1000 ms during an update or while
                // waiting for a device, 30000 ms after an update ends, and 60000 ms after a
                // restart status.
                Thread.Sleep(sleepTimeInMs);
            }
        }
        
        /// <summary>
        /// Maps a status code to the screen the poller should show and returns the next sleep. The
        /// result argument is not consulted.
        /// </summary>
        public int process_getStatus(int status, int percent, int result)
        {
            m_retryCount = 0;

            switch (status)
            {
                case (int)UpdateStatus.UPDATE_STATUS_INTIALIZING:
                    Debug.WriteLine("UPDATE_STATUS_INTIALIZING sleep=" + (int)sleepstates.NORMAL);
                    return (int)sleepstates.NORMAL;

                // Restart statuses arm the retry countdown, so the failed polls during the reboot
                // do not leave the update screen at once.
                case (int)UpdateStatus.UPDATE_STATUS_RESTARTING:
                case (int)UpdateStatus.UPDATE_STATUS_CONTINUE_RESTART:
                    currentState = ApplicationState.SOFTUPDATE_STATE;
                    Debug.WriteLine("system is rebooting - set retry count to "
                            + NUMBER_OF_RETRIES + ", sleep = "
                            + sleepstates.REBOOT.ToString());
                    /* system reboots, start retry and set up a longer sleep time */
                    m_retryCount = NUMBER_OF_RETRIES;

                    return (int)sleepstates.REBOOT;

                case (int)UpdateStatus.UPDATE_STATUS_CLEANUP:
                case (int)UpdateStatus.UPDATE_STATUS_DONE:
                case (int)UpdateStatus.UPDATE_STATUS_FAILED_RESTART:
                case (int)UpdateStatus.UPDATE_STATUS_SUCCESS_RESTART:
                case (int)UpdateStatus.UPDATE_STATUS_FAILED_DOWNLOAD_AUTH_RESTART:

                    // Statuses marking the end of an update send the user back to the configure
                    // screen and poll every 30 s.
                    currentState = ApplicationState.CONFIGURE_STATE;
                    return (int)sleepstates.REBOOT_RETRY;

                case (int)UpdateStatus.UPDATE_STATUS_CONNECTING_TO_REPO:
                case (int)UpdateStatus.UPDATE_STATUS_CHECKING_VERSION:
                case (int)UpdateStatus.UPDATE_STATUS_SHOW_SPLASH:
                case (int)UpdateStatus.UPDATE_STATUS_DOWNLOADING:
                case (int)UpdateStatus.UPDATE_STATUS_AUTHENTICATING:
                case (int)UpdateStatus.UPDATE_STATUS_INSTALLING:
                    if (currentState != ApplicationState.SOFTUPDATE_STATE)
                        Debug.WriteLine("detected softupdate. save cur state " + currentState + ", sleep = " + sleepstates.SOFTUPDATE.ToString());
                    // Every active update phase holds the update screen and polls each second to
                    // follow progress.
                    currentState = ApplicationState.SOFTUPDATE_STATE;
                    return (int)sleepstates.SOFTUPDATE;

                // Unlisted codes such as 9, 13, UPDATE_STATUS_MAX (15) or 255 leave currentState
                // unchanged and poll every 10 s.
                default:
                    Debug.WriteLine("unknown state=" + status + ", sleep=" + (int)sleepstates.NORMAL);
                    return (int)sleepstates.NORMAL;
            }

        }

        /// <summary>
        /// Called on each failed poll. While the countdown lasts, it waits 30 s per try without
        /// touching the screen. After that, it moves the update screen back to the configure screen
        /// and polls every second. With six retries, the update screen survives about 60 s + 6 × 30
        /// s = 240 s without a reply.
        /// </summary>
        public int process_unconnected()
        {
            if (m_retryCount > 0)
            {
                Debug.WriteLine("process_unconnected: m_retryCount=" + m_retryCount);
                m_retryCount--;
                return (int)sleepstates.REBOOT_RETRY;
            }
            
            if (currentState == ApplicationState.SOFTUPDATE_STATE)
                currentState = ApplicationState.CONFIGURE_STATE;

            Debug.WriteLine("process_unconnected, currentState=" + currentState + ", sleep=" + (int)sleepstates.WAIT4CONNECT);
            return (int)sleepstates.WAIT4CONNECT;
        }

        /// <summary>
        /// Reduces the OS UI culture to a two-letter language and maps it onto a supported culture
        /// name. It then sets the font and header font size for that culture and loads its resource
        /// dictionary.
        /// </summary>
        public void ChangeUILanguage()
        {
            string Language;
            try
            {
                Language = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            catch
            {
                Language = "en-US";
            }

            // We are passing only 2 letter of Language. For example, ("en-US", "ru-RU")
            string StringLanguage = Language.Substring(0, 2);
            switch (StringLanguage)
            {
                case "ru":
                    Language = "ru-RU";
                    break;
                case "pt":
                    Language = "pt-BR";
                    break;
                case "es":
                    Language = "es-ES";
                    break;
                case "fr":
                    Language = "fr-FR";
                    break;
                case "it":
                    Language = "it-IT";
                    break;
                case "de":
                    Language = "de-DE";
                    break;
                case "en":
                    Language = "en-US";
                    break;
                case "ko":
                    Language = "ko-KR";
                    break;
                case "ja":
                    Language = "ja-JP";
                    break;
                // zh-HK maps to zh-TW and any other Chinese culture, such as zh-SG, maps to zh-CN.
                // Unlisted languages fall back to en-US.
                case "zh":
                    switch(Language)
                    {
                        case "zh-CN":
                        case "zh-TW":
                            break;
                        case "zh-HK":
                            Language = "zh-TW";
                            break;
                        default:
                            Language = "zh-CN";
                            break;
                    }
                    break;
                default:
                    Language = "en-US";
                    break;
            }

            // CJK cultures get the Unicode font and a header size of 11. The other cultures use
            // the ASCII font with size 9, or 8 for French.
            switch (Language)
            {
                case "fr-FR":
                    System.Windows.Application.Current.Resources["AppFont"] = new FontFamily(Constants.FONT_ASCII);
                    this.FontFamily = new System.Windows.Media.FontFamily(Constants.FONT_ASCII);
                    App.Instance.SetLanguageResourceDictionary(Language);
                    //reduce label font-size to 8 only in FRENCH. This is the longest language code. By doing so. We can dynamically fit both language for "CX5000 Control Panel". Originally, we use fixed coordinate in XAML.
                    //Setting Font-Size for CX5000 panel at the top left corner. it has to limit to 8
                    CX5000_Control_Panel.FontSize = 8;
                    break;
                case "ru-RU":
                case "pt-BR":
                case "es-ES":
                case "it-IT":
                case "de-DE":
                case "en-US":
                    System.Windows.Application.Current.Resources["AppFont"] = new FontFamily(Constants.FONT_ASCII);
                    this.FontFamily = new System.Windows.Media.FontFamily(Constants.FONT_ASCII);
                    App.Instance.SetLanguageResourceDictionary(Language);
                    CX5000_Control_Panel.FontSize = 9;
                    break;
                case "zh-CN":
                case "zh-TW":
                case "ja-JP":
                case "ko-KR":
                    System.Windows.Application.Current.Resources["AppFont"] = new FontFamily(Constants.FONT_UNICODE);
                    this.FontFamily = new System.Windows.Media.FontFamily(Constants.FONT_UNICODE);
                    App.Instance.SetLanguageResourceDictionary(Language);
                    CX5000_Control_Panel.FontSize = 11;
                    break;
                default:
                    App.Instance.SetLanguageResourceDictionary("en-US");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the content area for the requested screen and must run on the UI thread. It
        /// returns unchanged while a device operation is busy, and exits the application when a
        /// device is connected and the password prompt leaves ADMIN_PASSWORD_SET false.
        /// </summary>
        public void ChangeState(ApplicationState state)
        {            
            if (IsBusyWithDeviceFunc())
                return;
                        
            // This only rewrites currentState. The requested state below still decides which
            // screen is built.
            if (m_bIsDeviceDisconnected && currentState == ApplicationState.SOFTUPDATE_STATE)
            {
                currentState = ApplicationState.CONFIGURE_STATE;                
            }

            if (!m_bIsDeviceDisconnected && !ADMIN_PASSWORD_SET)
            {
                PasswordDialog.GetPassword();
                if (!ADMIN_PASSWORD_SET)
                {
                    this.Close();
                    System.Environment.Exit(0);
                }
            }

            //Change the Window layout
            contentGrid.Children.Clear();

            //All navigation text turns OFF
            Configure_Hyperlink.Style = Hyperlink_OFFStyle;
            Utilities_Hyperlink.Style = Hyperlink_OFFStyle;
            Diagnostics_Hyperlink.Style = Hyperlink_OFFStyle;
            Support_Hyperlink.Style = Hyperlink_OFFStyle;

           
            switch (state)
            {
                case ApplicationState.SOFTUPDATE_STATE:
                    //change current state
                    this.currentState = ApplicationState.SOFTUPDATE_STATE;
                    // Hides the navigation so the user cannot pick another screen during an
                    // update.
                    NAV_ELEMENTS.Visibility = Visibility.Hidden;//don't show Nav if SW in progress

                    contentGrid.Children.Add(new SwUpdateProgressView());
                    break;

                case ApplicationState.CONFIGURE_STATE:
                    //Show nav elements
                    NAV_ELEMENTS.Visibility = Visibility.Visible;
                    Nav_Text_ON.Visibility = Visibility.Visible;

                    //create configView if not exist
                    if (configView == null)
                    {
                        configView = new ConfigurationView();
                    }
                    // The same static view instance is added again on every visit, so its contents
                    // survive switching screens.
                    contentGrid.Children.Add(configView);

                    Configure_Hyperlink.Style = Hyperlink_ONStyle;

                    //set current state
                    currentState = ApplicationState.CONFIGURE_STATE;

                    if(PROFILE_EDITOR_FIRST_TIME_SELECT && !m_bIsDeviceDisconnected)
                    {
                        PROFILE_EDITOR_FIRST_TIME_SELECT = false;
                        //Load the profile from the device
                        configView.SwitchProfileTo(ConfigurationView.ProfileOptions.DEVICE, "CX5100");
                    }
                    break;

                case ApplicationState.UTILITIES_STATE:
                    // Utilities, diagnostics and support views are created fresh on each visit,
                    // unlike the configuration view.
                    UtilitiesView utility = new UtilitiesView();
                    contentGrid.Children.Add(utility);
                    utility.InitDropdown();

                    Utilities_Hyperlink.Style = Hyperlink_ONStyle;

                    //set current state
                    currentState = ApplicationState.UTILITIES_STATE;

                    //Nav element visible
                    Nav_Text_ON.Visibility = Visibility.Visible;
                    break;

                case ApplicationState.DIAGNOSTICS_STATE:
                    DiagnosticsView diagnosticsView = new DiagnosticsView();
                    contentGrid.Children.Add(diagnosticsView);

                    Diagnostics_Hyperlink.Style = Hyperlink_ONStyle;

                    //set current state
                    currentState = ApplicationState.DIAGNOSTICS_STATE;

                    //Nav element visible
                    Nav_Text_ON.Visibility = Visibility.Visible;
                    break;

                case ApplicationState.SUPPORT_STATE:
                    contentGrid.Children.Add(new SupportView());

                    Support_Hyperlink.Style = Hyperlink_ONStyle;

                    //set current state
                    currentState = ApplicationState.SUPPORT_STATE;

                    //Nav element visible
                    Nav_Text_ON.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

            // Copying currentState here acknowledges the switch, so the poller stops posting it.
            // For a state the switch does not handle, currentState is unchanged and the content
            // area is left empty.
            previousState = currentState;
        }


        /// <summary>
        /// Navigation clicks go through ChangeState, so they too are ignored while a device
        /// operation is busy.
        /// </summary>
        private void Configure_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeState(ApplicationState.CONFIGURE_STATE);
        }

        private void Utilities_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeState(ApplicationState.UTILITIES_STATE);
        }

        private void Diagnostics_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeState(ApplicationState.DIAGNOSTICS_STATE);
        }

        private void Support_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeState(ApplicationState.SUPPORT_STATE);
        }

        /// <summary>
        /// Returns the model to configure: negative on a getDeviceType error or a disconnected
        /// device, otherwise a DEVICE_MODEL constant. A device reporting DEVICE_CODE_CX5000 takes
        /// its model from m_systemModel, and an unknown system model counts as CX5100.
        /// </summary>
        public static int IsModelType()
        {
            /* check the current device model with Constants.DEVICE_CODE_CX50x */
            int modelType = getDeviceType();

            /* return the model type immediately if unknow model or error from the function */
            if (modelType < 0)
                return modelType;

            // Checked after getDeviceType, so a negative device error code is returned in
            // preference to -1.
            if (MainWindow.m_bIsDeviceDisconnected)
                return -1;

            /* if screen at factory mode, allow user to configure and save value */
            if (modelType == Constants.DEVICE_CODE_CX5000)
            {
                if (MainWindow.m_systemModel == Constants.DEVICE_MODEL_UNKNOWN || MainWindow.m_systemModel == Constants.DEVICE_MODEL_CX5100)
                    return Constants.DEVICE_MODEL_CX5100;
                if (MainWindow.m_systemModel == Constants.DEVICE_MODEL_CX5500)
                {
                    return Constants.DEVICE_MODEL_CX5500;
                }
            }
            if (modelType == Constants.DEVICE_CODE_CX5100)
                return Constants.DEVICE_MODEL_CX5100;
            if (modelType == Constants.DEVICE_CODE_CX5500)
                return Constants.DEVICE_MODEL_CX5500;
            return Constants.DEVICE_MODEL_UNKNOWN;
        }

        /// <summary>
        /// Returns 1 when the connected device can be configured as ModelNum and 0 when not, with
        /// the same negative results as the overload above. For example, a CX5000-coded device with
        /// an unknown m_systemModel accepts DEVICE_MODEL_CX5100 but gives 0 for
        /// DEVICE_MODEL_CX5500.
        /// </summary>
        public static int IsModelType(int ModelNum)
        {
            /* check the current device model with Constants.DEVICE_CODE_CX50x */
            int modelType = getDeviceType();

            /* return the model type immediately if unknow model or error from the function */
            if (modelType < 0)
                return modelType;

            if (MainWindow.m_bIsDeviceDisconnected)
                return -1;

            /* if screen at factory mode, allow user to configure and save value */
            if (modelType == Constants.DEVICE_CODE_CX5000)
                if (ModelNum == Constants.DEVICE_MODEL_CX5100 || ModelNum == Constants.DEVICE_MODEL_CX5500)
                    if ((ModelNum == Constants.DEVICE_MODEL_CX5100 && MainWindow.m_systemModel == Constants.DEVICE_MODEL_UNKNOWN) || MainWindow.m_systemModel == ModelNum)
                        return 1;
            if (modelType == Constants.DEVICE_CODE_CX5100)
                if (ModelNum == Constants.DEVICE_MODEL_CX5100)
                    return 1;
            if (modelType == Constants.DEVICE_CODE_CX5500)
                if (ModelNum == Constants.DEVICE_MODEL_CX5500)
                    return 1;
            return 0;
        }

        public static bool IsBusyWithDeviceFunc()
        {
            if (busy_Device_Operation)
            {
                return true;
            }
            return false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
