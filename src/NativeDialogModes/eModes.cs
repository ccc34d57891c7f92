/*
 * Selects between the web-view dialog mode (0) and the fast-app-switch share dialog (1).
 */
namespace NativeDialogModes{
	public enum eModes{
		WEBVIEW_DIALOG_MODE = 0x00,
		FAST_APP_SWITCH_SHARE_DIALOG  = 0x01
	}
}
