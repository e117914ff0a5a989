namespace MillenniumPCGUI
{
    /// <summary>
    /// Result codes of the device library's commands.
    /// </summary>
    public static class CmdLib
    {
        public const int SUCCESSFUL_CMD = 0;
        /// <summary>
        /// VerifyPassword's answer to a wrong password. PasswordDialog starts from 1 for a call that
        /// threw, so this must not be 1.
        /// </summary>
        public const int FailedCMD_ERROR_INCORRECT_KEY = 2;
    }
}
