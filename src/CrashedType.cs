/*
 * The reason GameTimer sends to GamePlayScript.SetGameOverWithCrash when the level's time runs out.
 */
public enum CrashedType {
	CrashedWithTimeOver = 1
}
