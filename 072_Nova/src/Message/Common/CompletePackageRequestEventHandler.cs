namespace Nova.Message.Common
{
    /// <summary>
    /// Called once when a request has completed, successfully or not.
    /// </summary>
    public delegate void CompletePackageRequestEventHandler(object sender, CompletePackageRequestEventArgs e);
}
