/*
 * Declares the handler signatures for export, go-to and save test events.
 */
namespace RenroZa
{
    public delegate void ExportTestEventHandler(object sender, ExportTestEventArgs e);

    /// <summary>
    /// Go-to handlers take the same ExportTestEventArgs as export handlers.
    /// </summary>
    public delegate void GoToTestEventHandler(object sender, ExportTestEventArgs e);

    public delegate void SaveTestEventHandler(object sender, SaveTestEventArgs e);
}
