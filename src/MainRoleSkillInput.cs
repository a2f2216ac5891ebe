/*
 * Tracks which of six attack keys the player is holding and in which direction, for the skill
 * system to poll through AttackKeyDown and GetAttackDir. The two arrays act as flags, with 1
 * meaning held toward that side and 0 meaning released. Pressing one side clears the other, so a
 * key is held in at most one direction.
 */
using UnityEngine;

public class MainRoleSkillInput : RoleSkillInput
{
    public const int INPUT_MAX = 6;
    public int[] mAttackLeft = new int[INPUT_MAX];
    public int[] mAttackRight = new int[INPUT_MAX];

    /// <summary>
    /// While this is false, the setters ignore input but keep whatever is already held.
    /// </summary>
    public bool mActive = true;

    public MainRoleSkillInput()
    {

    }
    public override bool AttackKeyDown(int attackKey)
    {
        if (attackKey < 0 || attackKey >= INPUT_MAX) return false;
        return mAttackLeft[attackKey] > 0 || mAttackRight[attackKey] > 0;
    }
    /// <summary>
    /// There is no range check here, so attackKey must lie in 0 to 5. Returns Direction.Null when
    /// the key is not held.
    /// </summary>
    public override Direction GetAttackDir(int attackKey)
    {
        Direction dir = Direction.Null;
        if (mAttackLeft[attackKey] > 0) dir = Direction.Left;
        if (mAttackRight[attackKey] > 0) dir = Direction.Right;
        return dir;
    }
    public void SetAttackKeyDownInPC(int attackKey, bool down, Direction dir)
    {
        if (!mActive) return;

        if (attackKey < 0 || attackKey >= INPUT_MAX) return;

        // A release with any direction other than Left clears the right side.
        if (!down)
        {
            if (dir == Direction.Left)
            {
                mAttackLeft[attackKey] = 0;
            }
            else
            {
                mAttackRight[attackKey] = 0;
            }
        }
        else
        {
            // A press with a direction other than Left or Right changes nothing.
            if (dir == Direction.Left)
            {
                if (mAttackRight[attackKey] > 0)
                {
                    mAttackRight[attackKey] = 0;
                }

                mAttackLeft[attackKey] = 1;
            }
            else if (dir == Direction.Right)
            {
                if (mAttackLeft[attackKey] > 0)
                {
                    mAttackLeft[attackKey] = 0;
                }

                mAttackRight[attackKey] = 1;
            }
        }
    }
    /// <summary>
    /// Follows the same rules as SetAttackKeyDownInPC.
    /// </summary>
    public void SetAttackKeyDown(int attackKey, bool down, Direction dir)
    {
        if (!mActive) return;

        if (attackKey < 0 || attackKey >= INPUT_MAX)
        {
            return;
        }

        if (!down)
        {
            if (dir == Direction.Left)
            {
                mAttackLeft[attackKey] = 0;
            }
            else
            {
                mAttackRight[attackKey] = 0;
            }
        }
        else
        {
            if (dir == Direction.Left)
            {
                if (mAttackRight[attackKey] > 0)
                {
                    mAttackRight[attackKey] = 0;
                }

                mAttackLeft[attackKey] = 1;
            }
            else if (dir == Direction.Right)
            {
                if (mAttackLeft[attackKey] > 0)
                {
                    mAttackLeft[attackKey] = 0;
                }

                mAttackRight[attackKey] = 1;
            }
        }
    }

    /// <summary>
    /// Clears both sides of every key and, unlike the setters, runs even when mActive is false.
    /// </summary>
    public override void Reset()
    {
        for (int i = 0; i < INPUT_MAX; ++i)
        {
            mAttackLeft[i] = 0;
            mAttackRight[i] = 0;
        }
    }
}
