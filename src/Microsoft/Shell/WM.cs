namespace Microsoft.Shell
{
    /// <summary>
    /// Window message codes, as NativeMethods.MessageHandler takes them. No member is read.
    /// </summary>
    internal enum WM : uint
    {
    }
}
