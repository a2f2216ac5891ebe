//Auto Generate by ExcelPraser
public class DataSkill
{
    public int id;
	public int stage;
    public float linkTimeOut;
    public float damage;
    public float k;
    public bool normalAttack;
    public float range;
    public string icon;
    public int skillType;
    public string anim;
    /// <summary>
    /// The three effect fields are strings, while hitEffect and hitDir below are ints.
    /// </summary>
    public string effect1;
    public string effect2;
    public string effect3;
    public string hitBoxAni;
    public string backAni;
    public string beHitEffect;
    public int hitEffect;
    public int hitDir;
    public string playAudio;
    /// <summary>
    /// playSpeed and bMove are the last two fields; playSpeed is a float.
    /// </summary>
    public float playSpeed;
    public bool bMove;
}
