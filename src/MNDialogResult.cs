/// <summary>
/// Lists six outcomes a dialog can report, from yes to closed.
/// </summary>
public enum MNDialogResult {
		YES,
		NO,
		RATED,
		REMIND,
		DECLINED,
		CLOSED
}
