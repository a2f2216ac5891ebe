/*
 * A lazily created singleton that holds a list of PartnerInfo. GetAllPartners returns the live
 * list itself, so any caller that adds or removes entries changes the manager's state for
 * everyone.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartnerInfoManager
{

    private static PartnerInfoManager instance;
    private List<PartnerInfo> mPartnerList = new List<PartnerInfo>();


    public static PartnerInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PartnerInfoManager();
            }
            return instance;
        }
    }


    public void AddPartner()
    {

    }


    public List<PartnerInfo> GetAllPartners()
    {
        return mPartnerList;
    }

}
