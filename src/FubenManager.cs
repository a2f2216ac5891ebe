/*
 * Keeps FubenItem entries in a dictionary by id plus a list of the ids in the order they were
 * added. Init rebuilds the list from the dictionary, while AddItem and AddFuben keep the two in
 * step. PassedAFuben marks an entry passed and, on the first pass only, adds the entry that
 * DataCache names as next and saves PlayerSelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class FubenManager
{
		public Dictionary<int,FubenItem> fubenMap = new Dictionary<int,FubenItem> ();
		private List<int> fbIdList = new List<int>();
		
		public void Init ()
		{
				fbIdList.Clear ();
				foreach (KeyValuePair<int,FubenItem> pair in fubenMap) {
						fbIdList.Add (pair.Key);
				}
		}

		public void AddItem (FubenItem item)
		{
				if (item != null) {
						// A repeated id replaces the stored item and keeps its one place in the id list.
						fubenMap [item.id] = item;
						if (!fbIdList.Contains (item.id)) {
								fbIdList.Add (item.id);
						}
				}
		}

		public void AddFuben (int fbId)
		{
				if (fubenMap.ContainsKey (fbId)) {
						return;
				}
				FubenItem fi = new FubenItem ();
				fi.id = fbId;
				fi.passed = false;
				fubenMap.Add (fbId, fi);
				fbIdList.Add (fbId);
		}
		
		public List<int> GetFbIdList()
		{
			// Returns the live list, not a copy, so changes by the caller change this manager's
			// order.
			return fbIdList;
		}

		public FubenItem GetFubenStateItem (int id)
		{
				if (fubenMap.ContainsKey (id)) {
						return fubenMap [id];
				}
				return null;
		}
		
		/// <summary>
		/// Despite the name, returns every entry whatever its flags, in dictionary order.
		/// </summary>
		public List<FubenItem> GetPassOrOpenItems ()
		{
			List<FubenItem> ret = new List<FubenItem> ();
			foreach (KeyValuePair<int,FubenItem> pair in fubenMap) {
						ret.Add (pair.Value);
			}
			return ret;
		}

		/// <summary>
		/// Returns 0 when the id is not held, DataCache has no data for it, or its next id is not
		/// held yet.
		/// </summary>
		public int GetNextFubenId (int fbId)
		{
				int nextId = 0;
				if (fubenMap.ContainsKey (fbId)) {
					DataFuben fuben = DataCache.GetFubenById (fbId);
						if (fuben != null) {
								int nId = fuben.nextId ;
								if (fubenMap.ContainsKey (nId)) {
										nextId = nId;
								}
						}
				}
				return nextId;
		}

		public bool PassedAFuben (int id)
		{
			bool first = false;
			if (fubenMap.ContainsKey (id)) {
				FubenItem item = fubenMap [id];
				if (!item.passed) {
						first = true;
				}
				item.passed = true;
				if (first) {
					DataFuben fuben = DataCache.GetFubenById (id);
					if (fuben != null) {
							int nextId = fuben.nextId;
							// The next entry is added only if DataCache also has data for that
							// next id.
							fuben = DataCache.GetFubenById (nextId);
							if (fuben != null) {
									AddFuben (nextId);
									PlayerSelf.Instance.Save ();
							}
					}
				}
			 } else {
				Debug.LogError (id + " Fuben is not in the map");
			}
			// True only when the entry was held and not yet passed; passing an entry a second time
			// returns false and adds nothing.
			return first;
		}
}
