namespace NativeDialogModes
{
    public enum eModes
    {

        /// <summary>
        /// The values are explicit because they are flags passed across the native boundary; 0
        /// selects the webview dialog.
        /// </summary>
        WEBVIEW_DIALOG_MODE =   (0x00), //Opens Dialogs and loads URL's bundled with Webviews in the parent application
        FAST_APP_SWITCH_SHARE_DIALOG =    (0x01) //Opens Dialogs and loads URL's in an OEM's native web browser application
    };

}
