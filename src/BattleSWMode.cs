/*
 * A BattleMode variant whose victory and death defeat skip the report, the stage pass and the
 * result screens. Both only end the battle, focus the camera on the killer for 1.5 s and call the
 * UI's PauseDelay with that duration. First-fight guide prompts are suppressed.
 */
using UnityEngine;

public class BattleSWMode : BattleMode
{
	public BattleSWMode(int sceneId) : base(sceneId)
	{
		Debug.Log("ShiWanMode");
	}
	public override void FightVictory()
	{
		Debug.Log("FightVictory in ShiWanMode");
		this.mState = BattleMode.State.End;
		float duration = 1.5f;
		float validPosZ = ToolUtility.GetValidPosZ(this.CurKiller.mRoleControl.transform.position.z, 0f);
		CameraDelay.Instance.OpenCameraDelay(0.2f, duration, new Vector3(this.CurKiller.mRoleControl.transform.position.x, this.CurKiller.mRoleControl.transform.position.y, validPosZ));
		if (this.mUIBattle != null)
		{
			this.mUIBattle.PauseDelay(duration);
		}
	}
	/// <summary>
	/// Unlike the base version, this sets End, so the countdown also stops on defeat. It reads
	/// CurKiller, which RoleDead sets before reaching it.
	/// </summary>
	public override void FightFailedDie()
	{
		Debug.Log("FightFailedDie in ShiWanMode");
		this.mState = BattleMode.State.End;
		float duration = 1.5f;
		float validPosZ = ToolUtility.GetValidPosZ(this.CurKiller.mRoleControl.transform.position.z, 0f);
		CameraDelay.Instance.OpenCameraDelay(0.2f, duration, new Vector3(this.CurKiller.mRoleControl.transform.position.x, this.CurKiller.mRoleControl.transform.position.y, validPosZ));
		if (this.mUIBattle != null)
		{
			this.mUIBattle.PauseDelay(duration);
		}
	}
	public override void FirstFucusCompleteInBattle()
	{
	}
}
