/*
 * A lazily created singleton that lists which functions are open. Init registers it as a
 * MainRoleNotifier listener and fills a fixed list of entries; CheckFunctionOpen searches that
 * list in order and returns the flag of the first entry with a matching idx, or false if none
 * matches. The level and VIP callbacks from the notifier change nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FunctionManager : MainRoleNotifier.Listener
{
		private static FunctionManager instance;

		public static FunctionManager Instance {
				get {
						if (instance == null) {
								instance = new FunctionManager ();
						}
						return instance;	
				}
		} 
		
		bool mYueKaOpen;
		/// <summary>
		/// Plain stored flag; this class only stores it and never reads it.
		/// </summary>
		public bool YueKaOpen {
			get{ return mYueKaOpen;}
			set{mYueKaOpen = value;}
		}
		
		bool mVipOpen;
		public bool VipOpen {
			get{ return mVipOpen;}
			set{mVipOpen = value;}
		}
		
		/// <summary>
		/// A struct, so each foreach step works on a copy; changing an item inside a loop would not
		/// change the list.
		/// </summary>
		public struct FunctionItem
		{
				public int idx;
				public int preViewLevel;
				public int openLevel;
				public bool isOpen;//不是永久开启
		}
		
		private List<FunctionItem> funcs = new List<FunctionItem> ();
		/// <summary>
		/// Calling Init twice registers the listener twice and adds every entry again.
		/// </summary>
		public void Init ()
		{
				MainRoleNotifier.Instance.AddListener (this);
				LoadAllFunctions ();
		}

		/// <summary>
		/// Appends without clearing the list first; duplicates do not change results, because the
		/// first match wins.
		/// </summary>
		public void LoadAllFunctions ()
		{
				FunctionItem item;
				//战力系统
				item = new FunctionItem ();
				item.idx = (int)FunctionType.Role;
				item.isOpen = true;
				funcs.Add (item);
				
				//礼包系统
				item = new FunctionItem ();
				item.idx = 4;
				item.isOpen = true;
				funcs.Add (item);

				//技能系统
				item = new FunctionItem ();
				item.idx = (int)FunctionType.Skill;
				item.isOpen = true;
				funcs.Add (item);
				
				//竞技场
				item = new FunctionItem ();
				item.idx = 5;
				item.isOpen = true;
				funcs.Add (item);
				
				//装备系统
				item = new FunctionItem ();
				item.idx = (int)FunctionType.EquipStrength;
				item.isOpen = true;
				funcs.Add (item);
				
				//境界
				item = new FunctionItem ();
				item.idx = 7;
				// The one entry marked closed, so CheckFunctionOpen returns false for this idx.
				item.isOpen = false;
				funcs.Add (item);

				item = new FunctionItem ();
				item.idx = (int)FunctionType.EquipJinjie;
				item.isOpen = true;
				funcs.Add (item);
				
				item = new FunctionItem ();
				item.idx = (int)FunctionType.EquipJinjieFull;
				item.isOpen = true;
				funcs.Add (item);
		}

		/// <summary>
		/// A linear scan over the list; a type with no entry counts as closed.
		/// </summary>
		public bool CheckFunctionOpen (FunctionType type)
		{
				foreach (FunctionItem item in funcs) {
						if (item.idx == (int)type) {
								return item.isOpen;
						}
				}
				return false;
		}

		public void OnLevelChange (int oldLevel, int newLevel)
		{
				if (newLevel > oldLevel) {
				}
		}

		public void OnVipChange (Role role)
		{
		}
}
