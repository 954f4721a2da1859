/*
 * Shows the loading state, lets CustomUpdate run five times, then on the sixth call ends the match
 * once through GlobalData.EndMatch; drawing and back do nothing.
 */
using UnityEngine;

[System.Serializable]
public class MatchCompetitionEnd : DefaultGUI {
	
	private int started;
	private bool executed;
	
	public override void CustomStart() {
		 executed = false;
		started = 0;
		forceLoading=true;
	}
	
	public override void CustomUpdate() {
		if(started >= 5 && !executed){
			executed=true;
			GlobalData.EndMatch();
		}
		started++;
	}
	
	public override void CustomGUI() { }
	public override void goBack() {}
	
}
