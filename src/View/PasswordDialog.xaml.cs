/*
 * A modal dialog, owned by the main window, that checks an entered password against the native
 * back end on a background worker. On success it sets MainWindow.ADMIN_PASSWORD_SET and closes.
 * GetPassword shows the dialog and blocks until it closes. OK does nothing while another device
 * operation is busy, and it rejects an empty password. During the check the buttons are disabled
 * and a busy indicator is shown; the completion handler turns them back.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace MillenniumPCGUI.View
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public partial class PasswordDialog : Window
    {
        [DllImport("MillenniumBackEndDLL.dll",CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int VerifyPassword(String Password);

        public PasswordDialog()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            passwordBox.Focus();

        }

        public static void GetPassword()
        {
            var window = new PasswordDialog();
            window.ShowDialog();
        }

        private void btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.IsBusyWithDeviceFunc())
                return;

            if (passwordBox.Password.Length == 0)
            {
                DisplayMessage.Show("Error_PASSWORD_BLANK");
                return;
            }

            try
            {
                // The DoWork delegate writes this local and the completion delegate reads it. Both
                // capture the same variable.
                var pwdResult = 1;
                // The control is read here on the UI thread; the worker thread may not touch it.
                string password = passwordBox.Password;
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += delegate
                {
                    // Sets the shared static busy flag on the worker thread for the length of the
                    // native call; the completion handler clears it.
                    MainWindow.busy_Device_Operation = true;
                    pwdResult = VerifyPassword(password);
                };
                // RunWorkerCompleted is raised on the UI thread that started the worker, so the
                // controls can be used here directly.
                worker.RunWorkerCompleted += delegate
                {
                    MainWindow.busy_Device_Operation = false;

                    btn_Ok.IsEnabled = true;
                    btn_Cancel.IsEnabled = true;
                    busyPasswordDialog.IsBusy = false;

                    switch (pwdResult)
                    {
                        case CmdLib.SUCCESSFUL_CMD:
                            MainWindow.ADMIN_PASSWORD_SET = true;
                            Close();
                            break;
                        case CmdLib.FailedCMD_ERROR_INCORRECT_KEY:
                            DisplayMessage.Show("Error_PASSWORD_INCORRECT");
                            passwordBox.Clear();
                            break;
                        default:
                            {
                                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED", 614);
                                passwordBox.Clear();
                            }
                            break;
                    }
                };
                // The UI is locked before the worker starts, so a second click cannot start a
                // second check.
                busyPasswordDialog.IsBusy = true;
                btn_Ok.IsEnabled = false;
                btn_Cancel.IsEnabled = false;
                worker.RunWorkerAsync();
            }
            catch
            {
                // Catches only failures while setting up or starting the worker. An exception
                // thrown inside DoWork goes to the completion event, not here.
                DisplayMessage.Show("Error_DEVICE_NOT_CONNECTED");
            }
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
