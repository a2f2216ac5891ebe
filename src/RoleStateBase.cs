/// <summary>
/// Shared base for role states. Each state gets an animation control built around itself. Execute
/// advances that control by deltaTime and Exit stops all its animations, so overrides call the base
/// methods to keep animations ticking and cleaned up.
/// </summary>
public class RoleStateBase : FSMState<Role>
{
    public RoleStateBase(FSMSystem<Role> owner)
    {
        mOwner = owner;
        mAniControl = new RoleAnimationControl(this);
    }

    public FSMSystem<Role> mOwner { get; private set; }
    public RoleAnimationControl mAniControl { get; private set; }

    public virtual void UpdateEnterData(FSMEnterData data)
    {
    }

    public virtual void Pause()
    {

    }

    public virtual void Resume()
    {

    }

    public override void Enter(Role target)
    {
    }

    public virtual void OnAnimationPlayEnd(string name)
    {

    }

    public override void Exit(Role target)
    {
        mAniControl.StopAll();
    }

    public override void Execute(Role target,float deltaTime)
    {
        mAniControl.Update(deltaTime);
    }
}
