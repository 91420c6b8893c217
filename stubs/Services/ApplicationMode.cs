// Stand-in for the general framework (LORVIVIO.Editor): how an application starts.
namespace LORVIVIO.Editor
{
    /// <summary>
    /// How an application starts.
    /// </summary>
    public enum ApplicationMode
    {
        /// <summary>
        /// The main window is created and shown at once; the application's work loads after it.
        /// </summary>
        EarlyLoad,
    } // ApplicationMode
} // LORVIVIO.Editor
