/*
 * Runs a battle level built from one dungeon record. The constructor reads up to five monster
 * groups with their trigger Z positions, one trigger per section. BuildSceneContent loads the map
 * and opens section 0. Each section resumes the controlled partner's run. When that partner passes
 * the section's trigger Z, CheckEnemyTrigger halts the run and sets up a spawn window. Update
 * waits 0.5 s and then spawns one monster every 0.2 s. EnemyDie counts deaths toward the wave
 * size; a cleared wave opens the next section, and after the last section the fight is won.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleScene : GameScene
{
    /// <summary>
    /// Seconds between a trigger firing and the start of timed spawning.
    /// </summary>
    private const float mMonsterCreateDelayT = 0.5f; 
    /// <summary>
    /// Seconds between two monster spawns. For five monsters the spawns fall at about 0.7, 0.9,
    /// 1.1, 1.3 and 1.5 s after the trigger, and spawning stops near 1.7 s.
    /// </summary>
    private const float MonsterTimeVal = 0.2f;

    /// <summary>
    /// Taken from the instantiated map prefab in BuildSceneContent. OpenSection reads section
    /// bounds from it, so it must be set before any section opens.
    /// </summary>
    private MapConfig mMapConfig;
    /// <summary>
    /// Equal to the trigger count once BuildSceneContent has run. It stays 0 until then, so
    /// OpenSection ignores every index before that.
    /// </summary>
    private int mSectionsMax;
    private int mCurSecIndex;
    /// <summary>
    /// Z limits that GetValidPosZ clamps to. They are reset for each section.
    /// </summary>
    private float mLeftBoundsZ;
    private float mRightBoundsZ;
    /// <summary>
    /// Centre Z for placing partners. It starts at the map's born point and can be moved with
    /// SetCurBornPositionZ.
    /// </summary>
    private float mCurBornPositionZ;

    /// <summary>
    /// Built in index order, so trigger i belongs to section i.
    /// </summary>
    private List<MonsterTrigger> mTriggers = new List<MonsterTrigger>();
    private MonsterGroup mCurMonsterGroup;

    /// <summary>
    /// Centre of the current wave's spawn window. CreateAMonster scatters each monster around it.
    /// </summary>
    private float mCurMonsterPosZ;
    private float mCurMonsterPosLeft;
    private float mCurMonsterPosRight;

    /// <summary>
    /// mMonsterCreateDelay marks the wait after a trigger, and mMonsterCreateStart marks the timed
    /// spawning after it. The code sets only one of them at a time.
    /// </summary>
    private bool mMonsterCreateStart;
    private bool mMonsterCreateDelay;
    private float mMonsterCreateTime;
    /// <summary>
    /// Position in the current group's monster list of the next monster to spawn.
    /// </summary>
    private int mMonsterIndex;
    /// <summary>
    /// Time gathered toward the next spawn interval.
    /// </summary>
    private float mMonsterEllapsed;

    /// <summary>
    /// Read from the dungeon record. It selects which partners CreateRoles fetches.
    /// </summary>
    private bool mShiWan;

    // 战斗统计
    private int mEnemyTotalCurWave;
    /// <summary>
    /// Compared with mEnemyTotalCurWave to decide when a wave is over.
    /// </summary>
    private int mEnemyDieCurWave;

    /// <summary>
    /// Timeout and the ShiWan flag come from the dungeon record and keep their defaults when the
    /// record is missing. Triggers are built here, but nothing is spawned until BuildSceneContent
    /// opens a section.
    /// </summary>
    public BattleScene(int sceneId)
        : base(sceneId)
    {
        mCurSecIndex = 0;
        DataFuben fuben = DataCache.GetFubenById(sceneId);
        if (fuben != null)
        {
            mTimeOut = fuben.time;
            mShiWan = fuben.shiwan;
        }

        AnalysisScene();

        mMonsterCreateStart = false;
        mMonsterCreateDelay = false;
        mMonsterCreateTime = 0;
        mMonsterIndex = 0;
        mMonsterEllapsed = 0;
    }
    
    // 这里根据副本id解析场景，怪物组id和刷怪位置
    private void AnalysisScene()
    {
        mTriggers.Clear();

        DataFuben data = DataCache.GetFubenById(mSceneId);
        if (data != null)
        {
            // The five group and position slots are parallel lists, so slot i pairs group i with
            // trigger Z i.
            List<int> groupIds = new List<int>() { data.group1, data.group2, data.group3, data.group4, data.group5 };
            List<int> posZ = new List<int>() { data.pos1, data.pos2, data.pos3, data.pos4, data.pos5 };                
            
            for (int i = 0; i < groupIds.Count; ++i)
            {
                MonsterGroup group = DataCache.GetMonsterGroupById(groupIds[i]);
                // The first slot whose group id has no group data ends the scan. Later slots are
                // ignored even if they are valid.
                if (group == null)
                {
                    break;
                }

                MonsterTrigger trigger = new MonsterTrigger();
                trigger.posZ = posZ[i];
                trigger.groupId = groupIds[i];
                // Each trigger fires once. CheckEnemyTrigger clears this flag when the partner
                // passes posZ.
                trigger.enable = true;
                mTriggers.Add(trigger);
            }
        }
    }

    public bool ShiWan
    {
        get { return mShiWan; }
    }
    
    public void OpenEnemy(int index)
    {

    }

    /// <summary>
    /// Starts section index: sets its bounds, lets the partner run, loads the section's group to
    /// size the wave, and resets the spawn state. Out-of-range indices are ignored.
    /// </summary>
    public void OpenSection(int index)
    {
        if (index < 0 || index >= mSectionsMax)
        {
            return;
        }
        mCurSecIndex = index;
        // Each section starts its bounds at Z 0. Only the right bound comes from the map's
        // per-section setting.
        mLeftBoundsZ = 0;
        mRightBoundsZ = mMapConfig.GetCurRightBoundZ(mCurSecIndex);

        // 调整主角开始跑状态
        BattleMode mode = ToolUtility.GetBattleMode();
        if (mode != null)
        {
            // The run flag is set true here and set false again in CheckEnemyTrigger when the
            // trigger is reached.
            mode.SetGoFlag(true);
        }

        // 触发新一轮怪物
        MonsterTrigger trigger = GetCurMonsterTrigger();
        mCurMonsterGroup = DataCache.GetMonsterGroupById(trigger.groupId);
        // The wave size is the full group count. CreateAMonster lowers it for monsters it cannot
        // spawn.
        mEnemyTotalCurWave = mCurMonsterGroup.mMonstersList.Count;
        mEnemyDieCurWave = 0;

        // 开怪
        mMonsterCreateStart = false;
        mMonsterCreateDelay = false;
        mMonsterCreateTime = 0;
        mMonsterIndex = 0;
        mMonsterEllapsed = 0;
    }

    /// <summary>
    /// Section index and trigger index are the same. Past the last trigger this returns null.
    /// </summary>
    public MonsterTrigger GetCurMonsterTrigger()
    {
        if (mCurSecIndex < mTriggers.Count)
        {
            return mTriggers[mCurSecIndex];
        }
        return null;
    }

    /// <summary>
    /// Keeps z inside the section bounds, shrunk by offset on each side. With bounds 0 to 30 and
    /// offset 1, z = 35 gives 29 and z = -2 gives 1.
    /// </summary>
    public override float GetValidPosZ(float z, float offset = 0)
    {
        float aimZ = z;
        float left = mLeftBoundsZ;
        float right = mRightBoundsZ;

        aimZ = Mathf.Clamp(aimZ, left + offset, right - offset);

        return aimZ;
    }

    public MapConfig GetMapConfig()
    {
        return mMapConfig;
    }

    public void SetCurBornPositionZ(float z)
    {
        mCurBornPositionZ = z;
    }

    /// <summary>
    /// Picks a Z uniformly within half of range on either side of the born Z. With range 3 the
    /// result lies within ±1.5.
    /// </summary>
    private float GetRandomBornPositionZ(float range)
    {
        float val = (UnityEngine.Random.Range(0.0f, 1.0f) - 0.5f) * range;
        return mCurBornPositionZ + val;
    }

    /// <summary>
    /// Spawns one gold object for any positive gold amount, whatever its size. It then spawns one
    /// prop object per item, showing that item's icon. All of them go on the effect layer's X with
    /// the drop's Y and Z.
    /// </summary>
    public void DropProps(int gold, List<Item> list, Vector3 pos)
    {
        if (gold > 0)
        {
            GameObject dropGold = BattleResMgr.Instance.GetObj("DropGold");
            if (dropGold != null)
            {
                GameObject gobj = GameObject.Instantiate(dropGold);
                gobj.transform.SetParent(mEffectLayer);
                gobj.transform.position = new Vector3(mEffectLayer.position.x, pos.y, pos.z);
            }
        }

        // Props are skipped when the template is missing or list is null. An empty list spawns
        // nothing.
        GameObject dropGoods = BattleResMgr.Instance.GetObj("DropProps");
        if (dropGoods != null && list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                GameObject gobj = GameObject.Instantiate(dropGoods);
                gobj.transform.SetParent(mEffectLayer);
                gobj.transform.position = new Vector3(mEffectLayer.position.x, pos.y, pos.z);     
                SpriteRenderer spriteRenderer = gobj.GetComponent<SpriteRenderer>();
                if (spriteRenderer != null)
                {
                    spriteRenderer.sprite = AssetUtility.GetItemIcon(list[i].Icon);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the named death effect at position on the effect layer's X plane and turns it to face
    /// right when dir is Right. A null or empty name spawns nothing.
    /// </summary>
    public void PlayDeathEffect(Vector3 position, string effectName, Direction dir)
    {
        if(effectName != null && effectName.Length > 0)
        {
            GameObject effectOriginal = BattleResMgr.Instance.GetCharacterEffect(effectName);
            if (effectOriginal != null)
            {
                GameObject gobj = GameObject.Instantiate(effectOriginal);
                gobj.transform.SetParent(mEffectLayer);
                gobj.transform.position = new Vector3(mEffectLayer.position.x, position.y, position.z);
                DeadEffect eff = gobj.GetComponent<DeadEffect>();
                if (eff != null)
                {
                    eff.right = (dir == Direction.Right);
                }

                // The spawned copy is given an ObjKiller component if its template lacks one.
                ObjKiller killer = gobj.GetComponent<ObjKiller>();
                if (killer == null)
                {
                    gobj.AddComponent<ObjKiller>();
                }
            }
        }
    }

    /// <summary>
    /// Same placement as the death effect, without a facing.
    /// </summary>
    public void PlayBornEffect(Vector3 position, string effectName)
    {
        if (effectName != null && effectName.Length > 0)
        {
            GameObject effectOriginal = BattleResMgr.Instance.GetCharacterEffect(effectName);
            if (effectOriginal != null)
            {
                GameObject gobj = GameObject.Instantiate(effectOriginal);
                gobj.transform.SetParent(mEffectLayer);
                gobj.transform.position = new Vector3(mEffectLayer.position.x, position.y, position.z);
                ObjKiller killer = gobj.GetComponent<ObjKiller>();
                if (killer == null)
                {
                    killer = gobj.AddComponent<ObjKiller>();
                }
            }
        }
    }

    /// <summary>
    /// Same placement as the born effect, used when a prop is picked up.
    /// </summary>
    public void PropsGainEffect(Vector3 position, string effectName)
    {
        if (effectName != null && effectName.Length > 0)
        {
            GameObject effectOriginal = BattleResMgr.Instance.GetCharacterEffect(effectName);
            if (effectOriginal != null)
            {
                GameObject gobj = GameObject.Instantiate(effectOriginal);
                gobj.transform.SetParent(mEffectLayer);
                gobj.transform.position = new Vector3(mEffectLayer.position.x, position.y, position.z);
                ObjKiller killer = gobj.GetComponent<ObjKiller>();
                if (killer == null)
                {
                    killer = gobj.AddComponent<ObjKiller>();
                }
            }
        }
    }

    /// <summary>
    /// Spawns every partner returned for this fight into camp one. Each partner starts at a random
    /// Z within ±1.5 of the born Z and gets its stats, effects and skill chains copied over. Each
    /// role gets a fresh unique id.
    /// </summary>
    public void CreateRoles()
    {
        List<PartnerInfo> pList = PlayerSelf.Instance.GetPartnersForFight(mShiWan);
        foreach (PartnerInfo p in pList)
        {
            RoleCreateData data = new RoleCreateData();
            data.mEditId = p.EditId;
            data.mUniqueId = IdGenerate.Instance.MakeNewId();
            data.mName = p.Name;
            data.mRes = p.ModelName;
            data.mDangerousRange = p.DangerousRange;
            data.mIsShortRange = p.IsShortRange;
            data.mType = EntityType.Player;
            data.mCamp = RoleCamp.CampOne;
            data.mPos = new Vector3(0, 0, GetRandomBornPositionZ(3.0f));
            data.mScale = 1.0f;
            data.mHpLines = 1;
            data.mLevel = p.Level;
            data.mHpMax = p.HpMax;
            data.mHp = p.Hp;
            data.mExpMax = p.ExpMax;
            data.mExp = p.Exp;
            data.mAttack = p.Attack;
            data.mDefense = p.Defense;
            data.mCrit = p.Crit;
            data.mTough = p.Tough;
            data.mEquipAttack = p.GetAttackByEquip();
            data.mFightPoint = p.FightPoint;
            data.mMoveSpeed = p.MoveSpeed;
            data.mDeathEffect = p.DeathEffect;
            data.mBornEffect = p.BornEffect;
            data.mSpurtAni = p.SpurtAni;
            data.mSpurtEffect1 = p.SpurtEff1;
            data.mSpurtEffect2 = p.SpurtEff2;
            data.mSkillChains = p.SkillChains;
            GameSystem.Instance.mClient.mRoleManager.SpawnPartner(data);
        }
    }

    /// <summary>
    /// Spawns one entry of the current group at a random Z within 5 of z. With z = 20 the monster
    /// lands between 15 and 25.
    /// </summary>
    private void CreateAMonster(float z, MonsterInfo m)
    {
        float monsterRange = 5.0f;

        float aimZ = z + monsterRange * (UnityEngine.Random.Range(0.0f, 2.0f) - 1.0f);        
        DataMonster monster = DataCache.GetMonsterById(m.mMonsterId);
        if (monster == null)
        {
            // A monster without data is not spawned, so it leaves the wave size that EnemyDie
            // counts toward.
            mEnemyTotalCurWave--;
            return;
        }

        // Base stats come from the monster's data row. Scale, boss HP lines, kill gold and drops
        // come from the group entry.
        RoleCreateData data = new RoleCreateData();
        // 配置表属性
        data.mEditId = m.mMonsterId;
        data.mUniqueId = IdGenerate.Instance.MakeNewId();
        data.mName = monster.name;
        data.mPos = new Vector3(0, 0, aimZ);
        data.mRes = monster.model;
        data.mType = EntityType.Enemy;
        data.mCamp = RoleCamp.CampTwo;
        data.mIsShortRange = true;
        data.mScale = m.scale;
        if (m.mIsBoss)
        {
            data.mHpLines = m.mHpLines;
        }
        else
        {
            data.mHpLines = 1;
        }
        data.mDangerousRange = monster.range;
        data.mLevel = monster.level;
        data.mHp = data.mHpMax = monster.hp;
        // Monsters carry no experience of their own. What a kill is worth comes from mKillExp.
        data.mExp = data.mExpMax = 0;
        data.mMoveSpeed = monster.movespeed;

        data.mAttack = monster.attack;
        data.mDefense = monster.defense;
        data.mCrit = (float)monster.crit;
        data.mTough = monster.tough;
        data.mEquipAttack = 0;        
        data.mFightPoint = 0;

        data.mKillExp = monster.killExp;
        data.mKillGold = m.mGoldKilled;
        data.mKillGoods = m.mDrops;
        data.mDeathEffect = monster.death;
        data.mBornEffect = monster.debut;

        List<int> skillIdList = new List<int>() { monster.skill1, monster.skill2, monster.skill3, monster.skill4 };
        data.mSkillChains = new List<SkillChain>();
        // index counts slots, not found chains. If slot 2 is empty, the chain in slot 3 still gets
        // index 2.
        int index = 0;
        foreach (int sid in skillIdList)
        {
            DataSkillChain dataSkillChain = DataCache.GetSkillChainById(sid);
            if (dataSkillChain != null)
            {
                SkillChain sc = new SkillChain(dataSkillChain, index, null);
                data.mSkillChains.Add(sc);
            }
            ++index;
        }

        // Bosses and ordinary monsters go through separate RoleManager spawn calls.
        if (m.mIsBoss)
        {
            GameSystem.Instance.mClient.mRoleManager.SpawnBoss(data);
        }
        else
        {
            GameSystem.Instance.mClient.mRoleManager.SpawnRole(data);
        }
    }

    /// <summary>
    /// Called from Update while spawning is on. It gathers time and spawns one monster each time
    /// MonsterTimeVal has passed.
    /// </summary>
    private void CreateMonsters(float deltaTime)
    {
        if (mCurMonsterGroup == null)
        {
            return;
        }
        mMonsterEllapsed += deltaTime;
        if (mMonsterEllapsed >= MonsterTimeVal)
        {
            // Resetting to 0 drops any time beyond the interval, so slow frames stretch the
            // spacing instead of spawning several monsters at once.
            mMonsterEllapsed = 0;
            if (mMonsterIndex < mCurMonsterGroup.mMonstersList.Count)
            {
                CreateAMonster(mCurMonsterPosZ, mCurMonsterGroup.mMonstersList[mMonsterIndex]);
                mMonsterIndex++;
            }
            else
            {
                // One more interval passes after the last monster spawns before spawning stops.
                // The index is rewound for the next wave. Monsters without data have left the wave
                // size, so a wave whose spawned monsters are all dead by now ends here.
                mMonsterCreateStart = false;
                mMonsterIndex = 0;
                if (mEnemyDieCurWave >= mEnemyTotalCurWave)
                {
                    EnemyDieOver();
                }
            }
        }
    }

    /// <summary>
    /// Starts a wave for the trigger. It reloads the trigger's group and builds a spawn window 10
    /// wide around the controlled partner. If there is no partner, the last window centre is kept.
    /// </summary>
    public void OnEnemyTriggerEnter(MonsterTrigger trigger)
    {
        if (trigger == null)
        {
            return;
        }

        mCurMonsterGroup = DataCache.GetMonsterGroupById(trigger.groupId);

        Partner curPartner = RoleUtility.GetCurControlPartner();
        if (curPartner != null)
        {
            mCurMonsterPosZ = curPartner.GetPositionZ();
        }

        // The window is shifted to fit the Z range that ToolUtility.GetValidPosZ allows. If that
        // call raises the left edge from 15 to 18, the window becomes 18 to 28 with centre 23. A
        // lowered right edge shifts it the other way.
        float monsterRange = 10.0f;
        float initLeft = mCurMonsterPosZ - monsterRange / 2.0f;
        float validLeft = ToolUtility.GetValidPosZ(initLeft);
        float initRight = mCurMonsterPosZ + monsterRange / 2.0f;
        float validRight = ToolUtility.GetValidPosZ(initRight);

        if (validLeft > initLeft)
        {
            mCurMonsterPosLeft = validLeft;
            mCurMonsterPosRight = validLeft + monsterRange;
        }
        else if (validRight < initRight)
        {
            mCurMonsterPosRight = validRight;
            mCurMonsterPosLeft = validRight - monsterRange;
        }
        else
        {
            // When neither edge is shifted, the window keeps the unclamped left edge and the
            // returned right edge.
            mCurMonsterPosLeft = initLeft;
            mCurMonsterPosRight = validRight;
        }
        mCurMonsterPosZ = (mCurMonsterPosLeft + mCurMonsterPosRight) / 2;

        // A non-empty group starts the 0.5 s delay. A missing or empty group ends the fight in
        // victory at once.
        if (mCurMonsterGroup != null && mCurMonsterGroup.mMonstersList.Count > 0)
        {
            mMonsterCreateDelay = true;
            mMonsterCreateStart = false;
            mMonsterCreateTime = 0;
        }
        else
        {
            BattleMode battleMode = ToolUtility.GetBattleMode();
            if (battleMode != null)
            {
                battleMode.FightVictory();
            }
        }
    }

    /// <summary>
    /// Called once per monster death. The wave ends when deaths reach the wave size.
    /// </summary>
    public void EnemyDie()
    {
        mEnemyDieCurWave++;
        if (mEnemyDieCurWave >= mEnemyTotalCurWave)
        {
            EnemyDieOver();
        }
    }

    /// <summary>
    /// With three sections, clearing section 0 opens section 1 and clearing section 1 opens section
    /// 2. Clearing section 2 gives 2 + 1 &gt;= 3, so the fight is won.
    /// </summary>
    public void EnemyDieOver()
    {
        // 这一轮怪打完后，判断是否已经是最后一轮
        // 打完最后一轮的时候结束战斗,依照场景上的配置刷下一轮敌人在屏幕外
        if (mCurSecIndex + 1 >= mSectionsMax)
        {
            BattleMode battleMode = GameSystem.Instance.mClient.mCurrentGameMode as BattleMode;
            if (battleMode != null)
            {
                battleMode.FightVictory();
            }
            return;
        }
        OpenSection(mCurSecIndex + 1);
    }


    // ==========见gameScene.cs=================
    
    public override string GetCurSceneName()
    {
        return Global.FightScene;
    }

    /// <summary>
    /// Loads the map prefab for this dungeon under GameLayer at the origin. The map's MapConfig
    /// supplies the born point, the role layer and the effect layer. Then section 0 opens.
    /// </summary>
    public override void BuildSceneContent()
    {
        DebugUtility.Log("BattleScene Level Loaded", "Scene");
        mGameLayer = GameObject.Find("GameLayer");   
        
		DataFuben data = DataCache.GetFubenById(mSceneId);
		if(data == null)
		{
			// Without dungeon data the method returns here, so no map is loaded and scene effects
			// are not initialised.
			Debug.LogError("Scene " + mSceneId + " has no data");
			return;
		}
		GameObject mapOrigin = Resources.Load(AssetUtility.GetMapModelPath(data.model)) as GameObject;
		if(mapOrigin != null)
		{
			GameObject gobj = GameObject.Instantiate(mapOrigin); 
			gobj.transform.parent = mGameLayer.transform;
			gobj.transform.localPosition = Vector3.zero;
			mMapConfig = gobj.GetComponent<MapConfig>();
			mCurBornPositionZ = mMapConfig.GetBornPointZ();
            mRoleLayer = mMapConfig.GetGround();
            mEffectLayer = mMapConfig.GetEffectLayer();
            // 初始化战斗场景
            mSectionsMax = mTriggers.Count;
            mCurSecIndex = 0;
            OpenSection(mCurSecIndex);            
		}

		SceneEffects.Instance.EffectInit(data);	
	}

    /// <summary>
    /// Fires the current section's trigger once, when the controlled partner's Z is strictly past
    /// it. It starts the wave and stops the partner's run.
    /// </summary>
    public void CheckEnemyTrigger()
    {
        MonsterTrigger trigger = GetCurMonsterTrigger();
        if (trigger == null || !trigger.enable)
        {
            return;
        }
        float triggerZ = trigger.posZ;
        Partner partner = RoleUtility.GetCurControlPartner();
        if (partner != null)
        {
            float positionZ = partner.mRoleControl.transform.position.z;
            if (positionZ > triggerZ)
            {
                trigger.enable = false;
                OnEnemyTriggerEnter(trigger);

                BattleMode battleMode = ToolUtility.GetBattleMode();
                if (battleMode != null)
                {
                    battleMode.SetGoFlag(false);
                }
            }
        }
    }

    /// <summary>
    /// Advances the post-trigger delay, then spawning. Spawning can start in the same frame the
    /// delay ends.
    /// </summary>
    public override void Update()
    {
        if (mMonsterCreateDelay)
        {
            mMonsterCreateTime += Time.deltaTime;
            if (mMonsterCreateTime >= mMonsterCreateDelayT)
            {
                mMonsterCreateTime = 0;
                mMonsterCreateDelay = false;
                mMonsterCreateStart = true;
            }
        }

        if (mMonsterCreateStart)
        {
            CreateMonsters(Time.deltaTime);
        }
    }

    public override void LateUpdate()
    {
       base.LateUpdate();
    }

    /// <summary>
    /// Releases the role manager's roles on leaving the scene.
    /// </summary>
    public override void Exit()
    {
        GameSystem.Instance.mClient.mRoleManager.Release();      
    }
}
