/*
 * Freezes a role in hurt lag for a set time: SetHitLag starts or restarts the timer, and Update
 * adds frame deltas and releases the lag once the elapsed time reaches the duration.
 */
using UnityEngine;

public class BattleHitLag
{
	public Role mOwner
	{
		get;
		private set;
	}
	public float mEllapsed
	{
		get;
		private set;
	}
	public float mDuration
	{
		get;
		private set;
	}
	public BattleHitLag(Role target)
	{
		this.mOwner = target;
		this.mEllapsed = 0f;
		this.mDuration = 0f;
	}
	public void SetHitLag(float time)
	{
		if (time <= 0f)
		{
			return;
		}
		this.mDuration = time;
		this.mEllapsed = 0f;
		this.mOwner.SetHurtLag(true);
	}
	private void ResumeToNormal()
	{
		this.mOwner.SetHurtLag(false);
	}
	public void Update(float deltaTime)
	{
		if (this.mDuration > 0f)
		{
			this.mEllapsed += deltaTime;
			// Example: a 0.1 s lag with 0.04 s deltas ends on the third update.
			if (this.mEllapsed >= this.mDuration)
			{
				this.ResumeToNormal();
				this.mDuration = 0f;
				this.mEllapsed = 0f;
			}
		}
	}
}
