/// <summary>
/// Static lookups on the current client and player. GetMainRole and GetCurControlPartner return
/// null when the client or its role manager is missing. IsCurControlPartner is true only for a
/// non-null Partner whose EId equals PlayerSelf's CtrlEId. GetPartnersMaxLevel returns the highest
/// partner level, or 0 when there are no partners.
/// </summary>
public class RoleUtility
{
	public static MainRole GetMainRole()
	{
		MainRole mainRole = null;
		if( GameSystem.Instance.mClient != null && GameSystem.Instance.mClient.mRoleManager != null )
		{
			mainRole = GameSystem.Instance.mClient.mRoleManager.mMainRole;
		}
		
		return mainRole;
	}
	
	public static Partner GetCurControlPartner()
	{
		Partner curPartner = null;
		if( GameSystem.Instance.mClient != null && GameSystem.Instance.mClient.mRoleManager != null )
		{
			curPartner = GameSystem.Instance.mClient.mRoleManager.GetCurControlPartner();
		}
		
		return curPartner;
	}

    public static bool IsCurControlPartner(Role target)
    {
        if (target == null)
        {
            return false;
        }

        Partner partner = target as Partner;
        if (partner == null)
        {
            return false;
        }

        if (target.EId == PlayerSelf.Instance.CtrlEId)
        {
            return true;
        }

        return false;
    }

    public static int GetPartnersMaxLevel()
    {
        int maxLevel = 0;
        foreach (PartnerInfo partner in PlayerSelf.Instance.mPartners)
        {
            if (maxLevel < partner.Level)
            {
                maxLevel = partner.Level;
            }
        }

        return maxLevel;
    }
}
