/*
 * Declares a callback that receives a single dialog's DialogRecord.
 */
namespace CommonUI.Dialogs
{
    public delegate void DialogRecordEvent(DialogRecord dialogRecord);
}
