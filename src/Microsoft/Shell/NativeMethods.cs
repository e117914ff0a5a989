/*
 * Splits a command-line string into arguments with the shell's own parsing rules. The native call
 * returns one block holding an array of wide-string pointers; each string is copied into a managed
 * array, and the block is freed with LocalFree. Also declares a delegate type for window-message
 * handlers.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security;

namespace Microsoft.Shell
{
    [SuppressUnmanagedCodeSecurity]
    static class NativeMethods
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr CommandLineToArgvW(
            [MarshalAs(UnmanagedType.LPWStr)] string cmdLine, out int numArgs);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LocalFree(IntPtr hMem);

        public static string[] CommandLineToArgvW(string cmdLine)
        {
            IntPtr argv = IntPtr.Zero;
            try
            {
                int numArgs = 0;
                argv = CommandLineToArgvW(cmdLine, out numArgs);
                // A zero pointer means the native call failed, so no array exists to read.
                if (argv == IntPtr.Zero)
                {
                    throw new System.ComponentModel.Win32Exception();
                }
                var result = new string[numArgs];

                for (int i = 0; i < numArgs; i++)
                {
                    // Each slot holds one pointer, so argument i sits at i times the pointer size;
                    // on a 64-bit process argument 2 starts at byte 16.
                    IntPtr currArg = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
                    result[i] = Marshal.PtrToStringUni(currArg);
                }

                return result;
            }
            finally
            {
                // Runs on success and on any throw while copying, so the native block is released
                // either way.
                LocalFree(argv);
            }
        }

        public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
    }
}
