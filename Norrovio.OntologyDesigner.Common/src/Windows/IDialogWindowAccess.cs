namespace Norrovio.OntologyDesigner.Common.Windows
{
    /// <summary>
    /// Access for confirming and cancelling a dialog.
    /// </summary>
    internal interface IDialogWindowAccess
    {
        /// <summary>
        /// Confirms the dialog
        /// </summary>
        void ConfirmDialog();

        /// <summary>
        /// Cancels the dialog
        /// </summary>
        void CancelDialog();
    }
}
