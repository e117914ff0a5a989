/*
 * Shows modal message boxes whose text mostly comes from application resources looked up by key,
 * and holds MainWindow.lock_screen true while each box is open. Three overloads resolve their
 * message through FetchResourceString, and the fourth shows its text as given.
 */
using System;
using System.Windows;

namespace MillenniumPCGUI.View
{
    static class DisplayMessage
    {
        public static MessageBoxResult Show(string msgDisplayKey, string msgTitleKey, MessageBoxButton msgButton,
                                            MessageBoxImage msgImage)
        {
            MessageBoxResult returnStatus;
            string msgDisplaystring = string.Empty;
            string msgTitleString = string.Empty;


            msgDisplaystring = FetchResourceString(msgDisplayKey);
            msgTitleString = FetchResourceString(msgTitleKey);

            // MessageBox.Show blocks until the user closes the box, so lock_screen stays true for
            // exactly that span.
            MainWindow.lock_screen = true;
            returnStatus = MessageBox.Show(msgDisplaystring, msgTitleString, msgButton, msgImage);
            MainWindow.lock_screen = false;
            return returnStatus;
        }

        /// <summary>
        /// Appends a numeric result to the message. Example: dllOpResult -1 gives the message, two
        /// newlines, the ERROR_ERRORCODE text, then "-1". If that resource lookup throws, only the
        /// number follows.
        /// </summary>
        public static MessageBoxResult Show(string msgDisplayKey, int dllOpResult)
        {
            MessageBoxResult returnStatus;
            string msgDisplaystring = string.Empty;
            string msgTitleString = string.Empty;
            try
            {
                msgTitleString = Application.Current.Resources["ERROR_ERRORCODE"].ToString();

            }
            catch
            {
                msgTitleString = "";
            }
            
            msgDisplaystring = FetchResourceString(msgDisplayKey);
            MainWindow.lock_screen = true;
            returnStatus = MessageBox.Show(msgDisplaystring + "\n\n" + msgTitleString + dllOpResult.ToString(), "", MessageBoxButton.OK,
                                           MessageBoxImage.Hand);
            MainWindow.lock_screen = false;
            return returnStatus;
        }

        public static MessageBoxResult Show(string msgDisplayKey)
        {
            MessageBoxResult returnStatus;
            string msgDisplaystring = string.Empty;
            string msgTitleString = string.Empty;
            try
            {
                msgTitleString = Application.Current.Resources["ERROR_ERRORCODE"].ToString();

            }
            catch
            {
                msgTitleString = "";
            }
            
            msgDisplaystring = FetchResourceString(msgDisplayKey);
            
            MainWindow.lock_screen = true;
            // Whatever the key, this overload has an empty title, an OK button and the Hand icon.
            returnStatus = MessageBox.Show(msgDisplaystring, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            MainWindow.lock_screen = false;
            return returnStatus;
        }

        /// <summary>
        /// msgDisplayString is shown verbatim, with no resource lookup.
        /// </summary>
        public static MessageBoxResult Show(string msgDisplayString, MessageBoxImage msgImage)
        {
            MessageBoxResult returnStatus;
            string msgDisplaystring = string.Empty;
            string msgTitleString = string.Empty;

            try
            {
                msgTitleString = Application.Current.Resources["ERROR_ERRORCODE"].ToString();

            }
            catch
            {
                msgTitleString = "";
            }

            MainWindow.lock_screen = true;
            returnStatus = MessageBox.Show(msgDisplayString, "", MessageBoxButton.OK,
                                           msgImage);
            MainWindow.lock_screen = false;
            return returnStatus;
        }

        /// <summary>
        /// An empty key returns "" without a lookup, which gives the blank title when "" is passed
        /// as a title key. Any exception during the lookup, such as a missing key yielding null,
        /// returns the key followed by " not found !", so the box shows that text instead of the
        /// call throwing.
        /// </summary>
        public static String FetchResourceString(string key)
        {
            try
            {
                if (key == "")
                    return "";
                else
                    return Application.Current.Resources[key].ToString();
            }
            catch
            {
                return key + " not found !";
            }
        }
    }
}
