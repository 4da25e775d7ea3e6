/*
 * Carries out weapon skill effects in battle. Area strikes (fire, ice, thunder, lightning) damage
 * enemies within a radius. Timed buffs scale weapon damage, fire rate or fence mitigation, or heal
 * the fence. One-way upgrades keep the largest ratio in GameRunningData. Most timed buffs apply a
 * change at once and start a coroutine or Invoke that undoes it after the duration, mostly by
 * dividing by the same ratio. Strikes are spaced by waits and send each enemy in range an
 * "MSG_Game" message. newPlayer is chosen in Awake, but instance and the scatter radius are only
 * set in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class WeaponSkillFactory : MonoBehaviour 
{
    /// <summary>
    /// Set in Start, not Awake, so it is null for any script that reads it before this component's
    /// Start has run.
    /// </summary>
    public static WeaponSkillFactory instance;
    /// <summary>
    /// Half-width, per unit of range, of the square that spread strikes scatter over; it is 0 until
    /// Start sets it to 70.
    /// </summary>
    private int CicleRadius;

    public Fence fence;

    /// <summary>
    /// Damage, fire-rate, Avatar and mitigation buffs act on this player's equipped weapons, while
    /// the color, reload and half-HP changes act on player and friend.
    /// </summary>
    public PlayerBase newPlayer;

    public PlayerBase Boy_Player;

    public PlayerBase Girl_Player;

    public Character_Player player;
    public Character_Friend friend;

    /// <summary>
    /// Set by CreateFireBomb and read only in BombFinish, so a second CreateFireBomb before
    /// BombFinish runs replaces the values BombFinish uses.
    /// </summary>
    private float fireDamage, damageRange;

    private bool isRevive;

    private int[] fireskillIndexs = new int[] { 16, 19, 22, 25, 28, 31, 34, 37, 40 };


    void Awake()
    {
        // Character values 0 to 3 (Protagonist, Simon, Protagonist2, Uncle) use the boy player;
        // Loraine and Y use the girl player.
        if (GameRunningData.m_pIns.userInfo.character < (int)CHARACTER.Loraine)
        {
            newPlayer = Boy_Player;
        }
        else {
            newPlayer = Girl_Player;
        }
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
        CicleRadius = 70;
    }
    #region fireBomb
    public void CreateFireBomb(int _num, float _range, Vector3 _direction, float _damage, float _damageRange, bool _isRevive)
    {
        StartCoroutine(StartFirBomb(_num, _range, _direction));
        fireDamage = _damage;
        damageRange = _damageRange;
        isRevive = _isRevive;
    }

    /// <summary>
    /// Placement depends on range. 0 scatters _num balls over a fixed area. Exactly 0.6f drops one
    /// ball on _direction with no wait and ignores _num. Any other value scatters _num balls in a
    /// square of half-width CicleRadius × range around _direction. Example: range 1 around (100,
    /// 50) gives x in 30..170 and y in -20..120, one ball every 0.2 s.
    /// </summary>
    IEnumerator StartFirBomb(int _num, float _range, Vector3 _direction)
    {
        if (_range == 0f)
        {
            for (int i = 0; i < _num; i++)
            {
                // Random.Range with int arguments excludes the maximum, so x falls in -173..252
                // and y in -182..101.
                Vector3 direction = new Vector3(UnityEngine.Random.Range(-173, 253), UnityEngine.Random.Range(-182, 102), 0);
                FireBomb(direction);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else if (_range == 0.6f)
        {
            FireBomb(_direction);
        }
        else
        {
            for (int i = 0; i < _num; i++)
            {
                Vector3 direction = new Vector3(UnityEngine.Random.Range(_direction.x - CicleRadius * _range, _direction.x + CicleRadius * _range),
                    UnityEngine.Random.Range(_direction.y - CicleRadius * _range, _direction.y + CicleRadius * _range),
                    0);
                FireBomb(direction);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    private void FireBomb(Vector3 Direction)
    {
        // The destination is sent before Direction is reused below, so the ball receives the
        // original target point.
        GameObject _FireBall = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_FireBall);
        _FireBall.SendMessage("SetDestination", Direction);
        Vector3 FireBallStart = new Vector3(Direction.x - 300, 360, 0);
        Direction = Direction - FireBallStart;
        _FireBall.transform.position = FireBallStart;
        // The ball starts 300 units left of the target at height 360. Example: for target (0, 0)
        // the start is (-300, 360), Direction becomes (300, -360), and _direction becomes (-600,
        // 720). The angle is then about 129.8°, giving a z rotation of about 219.8°.
        Vector3 _direction = new Vector3(_FireBall.transform.position.x - Direction.x, _FireBall.transform.position.y - Direction.y, 0);
        // Vector3.Angle is unsigned (0 to 180), so directions mirrored across the x axis get the
        // same rotation.
        float angle = Vector3.Angle(new Vector3(1, 0, 0), _direction);
        _FireBall.transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
    }
    /// <summary>
    /// Explodes at _position and sends the fire message to every active object tagged Enemy whose
    /// x-y distance is within SkillData range × damageRange. Example: range 50 and damageRange 1.5
    /// reach enemies up to 75 units away. Damage is truncated to int, so 12.9 becomes 12.
    /// </summary>
    public void BombFinish(Vector3 _position)
    {
        SoundController.m_pIns.PlaySoundByNameSolo("Fire");
        GameObject _bomb = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Bomb);
        _bomb.transform.position = _position;
        _bomb = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_BombLeft);
        _bomb.transform.position = _position;

        MsgItemFireBomb msg = new MsgItemFireBomb();
        msg.isRevive = isRevive;
        msg.m_Power = (int)fireDamage;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < objs.Length; i++)
        {
            Vector2 enemyPositon = new Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
            if (Vector2.Distance(_position, enemyPositon) <= SkillData.m_pIns.range * damageRange)
            {
                objs[i].SendMessage("MSG_Game", msg);
            }
        }
    }
    #endregion
    #region IceBomb
    /// <summary>
    /// Same placement rules as the fire bomb. Damage, radius and revive flag travel with each call
    /// instead of through fields, so overlapping casts keep their own values.
    /// </summary>
    public void CreateIceBomb(int _num, float _range, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        StartCoroutine(StartIceBomb(_num, _range, _position, _damage, _damageRange, _isRevive));
    }

    public IEnumerator StartIceBomb(int _num, float _range, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        if (_range == 0f)
        {
            for (int i = 0; i < _num; i++)
            {
                Vector3 direction = new Vector3(UnityEngine.Random.Range(-173, 253), UnityEngine.Random.Range(-182, 102), 0);
                IceBomb(direction, _damage, _damageRange, _isRevive);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else if (_range == 0.6f)
        {
            IceBomb(_position, _damage, _damageRange, _isRevive);
        }
        else
        {
            for (int i = 0; i < _num; i++)
            {
                Vector3 position = new Vector3(UnityEngine.Random.Range(_position.x - CicleRadius * _range, _position.x + CicleRadius * _range),
                    UnityEngine.Random.Range(_position.y - CicleRadius * _range, _position.y + CicleRadius * _range),
                    0);
                IceBomb(position, _damage, _damageRange, _isRevive);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
    /// <summary>
    /// Damage is applied in the same call as the effect, unlike the fire bomb, whose damage waits
    /// for BombFinish.
    /// </summary>
    private void IceBomb(Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        SoundController.m_pIns.PlaySoundByNameSolo("Ice");
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_Ice, _position);
        Bomb_Ice(_position, _damage, _damageRange, _isRevive);
    }

    /// <summary>
    /// Same x-y radius test as BombFinish, using SkillData range × _damageRange.
    /// </summary>
    void Bomb_Ice(Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        MsgSkillIce msg = new MsgSkillIce();
        msg.m_Power = (int)_damage;
        msg.isRevive = _isRevive;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < objs.Length; i++)
        {
            Vector2 enemyPositon = new Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
            if (Vector2.Distance(_position, enemyPositon) <= SkillData.m_pIns.range * _damageRange)
            {
                objs[i].SendMessage("MSG_Game", msg);
            }
        }
    }
    #endregion
    #region Thunder
    /// <summary>
    /// Same placement rules and 0.2 s spacing as the ice bomb, with the thunder effect, sound and
    /// message.
    /// </summary>
    public void CreateThunder(int _level, int _num, float _range, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        StartCoroutine(StartThunder(_level, _num, _range, _position, _damage, _damageRange, _isRevive));
    }

    IEnumerator StartThunder(int _level, int _num, float _range, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        if (_range == 0f)
        {
            for (int i = 0; i < _num; i++)
            {
                Vector3 direction = new Vector3(UnityEngine.Random.Range(-173, 253), UnityEngine.Random.Range(-182, 102), 0);
                Thunder(_level, direction, _damage, _damageRange, _isRevive);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else if (_range == 0.6f)
        {
            Thunder(_level, _position, _damage, _damageRange, _isRevive);
        }
        else
        {
            for (int i = 0; i < _num; i++)
            {
                Vector3 position = new Vector3(UnityEngine.Random.Range(_position.x - CicleRadius * _range, _position.x + CicleRadius * _range),
                    UnityEngine.Random.Range(_position.y - CicleRadius * _range, _position.y + CicleRadius * _range),
                    0);
                Thunder(_level, position, _damage, _damageRange, _isRevive);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    void Thunder(int _level, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        SoundController.m_pIns.PlaySoundByNameSolo("Wind");
        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_Thunder, _position);
        Bomb_Thunder(_level, _position, _damage, _damageRange, _isRevive);
    }

    void Bomb_Thunder(int _level, Vector3 _position, float _damage, float _damageRange, bool _isRevive)
    {
        MsgSkillThunder msg = new MsgSkillThunder();
        msg.m_Power = (int)_damage;
        msg.isRevive = _isRevive;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < objs.Length; i++)
        {
            Vector2 enemyPositon = new Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
            if (Vector2.Distance(_position, enemyPositon) <= SkillData.m_pIns.range * _damageRange)
            {
                objs[i].SendMessage("MSG_Game", msg);
            }
        }
    }
    #endregion

    #region lighting
	public void LightingHit(int _num, int _damage, int _radius)
	{
		StartCoroutine (CreateLightingHit(_num,_damage,_radius));
	}
	/// <summary>
	/// Aims at enemies first. Alive-enemy positions are copied once at the start, and strike i hits
	/// enemy i's saved position while i is below that count, then random points. Example: 3 alive
	/// enemies and _num 5 give 3 aimed strikes, then 2 random ones. Enemies that move meanwhile are
	/// struck where they stood. Waits between strikes are random between 0.05 and 0.3 s, and one
	/// message object serves every strike.
	/// </summary>
	IEnumerator CreateLightingHit(int _num, int _damage, int _radius)
	{
		MsgSkillLighting _lighting = new MsgSkillLighting();
		_lighting.m_Power = _damage;

		int len = EnemyManager.m_pInstance.aliveEnemyList.Count;
		Vector2[] postions = new Vector2[len];
		for (int i = 0; i < len; i++) 
		{
			postions[i] = EnemyManager.m_pInstance.aliveEnemyList[i].transform.position;
		}        

		for (int i = 0; i < _num; i++) 
		{
			Vector3 direction = Vector3.zero;
			if (i < postions.Length) 
			{
				direction = postions[i];
			}
			else 
			{
				// Integer Random.Range: x in -140..329, y in -160..99.
				direction = new Vector3 (UnityEngine.Random.Range (-140, 330), UnityEngine.Random.Range (-160, 100), 0);
			}
			Lighting(direction, _radius, _lighting);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f,0.3f));
		}
	}

	/// <summary>
	/// Unlike the other strikes, targets are found with Physics.OverlapSphere, so only enemies with
	/// 3D colliders inside _radius count. The point gets z = 0 from the Vector2. Inactive objects
	/// and other tags are skipped.
	/// </summary>
	void Lighting(Vector2 _position, int _radius, MsgSkillLighting _msg)
	{
		EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_Lighting,_position);
		SoundController.m_pIns.PlaySoundByNameSolo("Thunder");
		Collider[] cols = Physics.OverlapSphere(_position, _radius);

		for (int i=0;i<cols.Length;i++)
		{
			if(cols[i].gameObject.activeSelf&&cols[i].tag=="Enemy")
			{
				cols[i].gameObject.SendMessage ("MSG_Game", _msg);                
			}
		}
	}


	#endregion
    #region ChronoSphere
    /// <summary>
    /// Calls Rest with the duration on every alive enemy and boss, and raises
    /// BattleRunningData.IsChronoSphere for the same time. _index picks the skill UI slot that
    /// shows the countdown.
    /// </summary>
    public void ChronoSphere(float _duration, int _index)
    {
        SkillManager.instance.skillUIs[_index].ShowSkillDescribe(_duration, "Time Field");
        SoundController.m_pIns.PlaySoundByNameSolo("buff");
        foreach (EnemyBase enemy in EnemyManager.m_pInstance.aliveEnemyList)
        {
            enemy.Rest(_duration);
        }
        foreach (BossBase boss in EnemyManager.m_pInstance.bossList)
        {
            boss.Rest(_duration);
        }
        StartCoroutine(IChronoSphere(_duration));
    }

    IEnumerator IChronoSphere(float _duration)
    {
        BattleRunningData.instance.IsChronoSphere = true;
        yield return new WaitForSeconds(_duration);
        BattleRunningData.instance.IsChronoSphere = false;
    }
    #endregion
    #region Avatar
    /// <summary>
    /// Pairs a damage buff and a fire-rate buff over one duration with the AK effects.
    /// WeaponDamageUp gets index -1, so it skips its own UI, sound and red animation. It still gets
    /// the real duration, so the damage is divided back afterwards.
    /// </summary>
    public void Avatar(float _damage, float _rate, float _duration, int _index)
    {
		SkillManager.instance.skillUIs[_index].ShowSkillDescribe(_duration, "Avatar");
        newPlayer.PlayerBufferAnim(WEAPON_COLOR.WHITE, _duration);
        SoundController.m_pIns.PlaySoundByNameSolo("GoldAK_Skill");
        WeaponDamageUp(_damage, _duration, -1);
        WeaponRateUp(_rate, _duration);
        StartCoroutine(AKAvatar(_duration));
    }

    /// <summary>
    /// Only weapons whose exact type is GAKBattle get DoubleBullet, because subclasses fail the
    /// GetType comparison. After the wait, HeadKillPro is set to 0.02 whatever it held before.
    /// </summary>
    IEnumerator AKAvatar(float _duration)
    {
        WeaponSkillConstant.HeadKillPro = 0.1f;
        foreach (WeaponFight weapon in newPlayer.currentEquips)
        {
            if (weapon.GetType() == typeof(GAKBattle))
            {
                GAKBattle ak = (GAKBattle)weapon;
                ak.DoubleBullet = true;
            }
        }
        yield return new WaitForSeconds(_duration);
        WeaponSkillConstant.HeadKillPro = 0.02f;
        foreach (WeaponFight weapon in newPlayer.currentEquips)
        {
            if (weapon.GetType() == typeof(GAKBattle))
            {
                GAKBattle ak = (GAKBattle)weapon;
                ak.DoubleBullet = false;
            }
        }
    }
    #endregion

    #region WeaponDamageUp
    /// <summary>
    /// Multiplies the damage of every weapon newPlayer has equipped. _index -1 skips the UI, sound
    /// and animation. _duration -1 keeps the change; otherwise Reduce divides by the same ratio
    /// later. Example: 100 × 1.5 = 150, back to 100 after the duration. Overlapping buffs compose
    /// by multiplication and undo independently.
    /// </summary>
    public void WeaponDamageUp(float _ratio, float _duration, int _index)
    {
        if (_index != -1)
        {
			SkillManager.instance.skillUIs[_index].ShowSkillDescribe(_duration, "ATK UP");
            SoundController.m_pIns.PlaySoundByNameSolo("buff");
            newPlayer.PlayerBufferAnim(WEAPON_COLOR.RED, _duration);
        }
        foreach (WeaponFight battle in newPlayer.currentEquips)
        {
            battle.weapon.damage *= _ratio;
        }
        if (_duration != -1)
        {
            StartCoroutine(Reduce(_ratio, _duration, _index));
        }
    }
    #endregion
    #region WeaponRateUp
    /// <summary>
    /// Dividing the shot interval by the ratio raises the fire rate, so ratio 2 turns 0.1 s into
    /// 0.05 s. A duration of -1 keeps the change.
    /// </summary>
    public void WeaponRateUp(float _ratio, float _duration)
    {
        foreach (WeaponFight battle in newPlayer.currentEquips)
        {
            battle.shootInterval = battle.shootInterval / _ratio;
        }
        if (_duration != -1)
        {
            StartCoroutine(ReduceRate(_duration));
        }
    }
    /// <summary>
    /// Restores by recomputing 60 / weapon.rate rather than multiplying back, so any other change
    /// to shootInterval is dropped too. Example: rate 600 gives 0.1 s.
    /// </summary>
    IEnumerator ReduceRate(float _duration)
    {
        yield return new WaitForSeconds(_duration);
        foreach (WeaponFight battle in newPlayer.currentEquips)
        {
            battle.shootInterval = 60f / battle.weapon.rate;
        }
    }
    #endregion
    #region WeaponChangeDamage
    /// <summary>
    /// Overload by color. It scales the player's equipped weapons of that color. If the selected
    /// friend's weapon has that color, it also scales the friend's first equipped weapon. No timer
    /// undoes this change.
    /// </summary>
    public void WeaponDamageUp(WEAPON_COLOR color, float _ratio)
    {
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            if (battle.weapon.Color == color)
            {
                battle.weapon.damage *= _ratio;
            }
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            if (GameRunningData.m_pIns.selectFriend.weapon.Color == color)
            {
                friend.currentEquipWeapons[0].weapon.damage *= _ratio;
            }
        }
    }

    /// <summary>
    /// Reverses the color overload after _duration by dividing the same ratio, and first resets the
    /// player's buff animation to 0.
    /// </summary>
    IEnumerator Reduce(WEAPON_COLOR color, float _ratio, float _duration, int _index)
    {
        yield return new WaitForSeconds(_duration);
        player.PlayBuffAnimation(0);
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            if (battle.weapon.Color == color)
            {
                battle.weapon.damage /= _ratio;
            }
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            if (GameRunningData.m_pIns.selectFriend.weapon.Color == color)
            {
                friend.currentEquipWeapons[0].weapon.damage /= _ratio;
            }
        }
    }
    /// <summary>
    /// Undoes the newPlayer damage buff after the duration by dividing each equipped weapon by the
    /// same ratio.
    /// </summary>
    IEnumerator Reduce(float _ratio, float _duration, int _index)
    {
        yield return new WaitForSeconds(_duration);

        foreach (WeaponFight battle in newPlayer.currentEquips)
        {
            battle.weapon.damage /= _ratio;
        }
    }
    #endregion
    #region life
    /// <summary>
    /// Pays hp from the fence as a cost. It returns false when the fence has hp or less, so the
    /// payment can never take the last HP. Example: with 100 HP, cost 100 is refused, while cost 99
    /// is sent as direct damage that ignores mitigation and returns true.
    /// </summary>
    public bool ReduceHp(int hp)
    {
        if (fence.m_HP <= hp)
        {
            return false;
        }
        MsgDamage msg = new MsgDamage();
        msg.m_DirectHarm = hp;
        msg.m_ignoreMitigate = true;
        fence.BeAttack(msg);
        fence.UIFresh();
        return true;
    }
    /// <summary>
    /// Same test as ReduceHp without charging: true only when fence HP is strictly above hp.
    /// </summary>
    public bool CheckHp(int hp)
    {
        if (fence.m_HP <= hp)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void SetDeadLine(int _deadLine, int _index)
    {
        fence.SetDeadLine(_deadLine, _index);
    }
    #endregion
    #region reacherHp
    /// <summary>
    /// Heals a share of base HP every 0.1 s for the duration. Math.Round rounds halves to even by
    /// default, so 12.5 becomes 12. Example: base 1000, ratio 0.01 and duration 3 give 10 HP per
    /// tick for 30 ticks, up to 300 in total.
    /// </summary>
    public void RecoverHp(float _ratio, float _duration, int _index)
    {
        SkillManager.instance.skillUIs[_index].ShowSkillDescribe(_duration, "Healing Light");

        int hp = (int)Math.Round(fence.m_BaseHP * _ratio,0);
        Debug.LogError("Hp:"+hp+",duration : "+_duration);
        StartCoroutine(IRecoverHp(hp, _duration));
    }

    IEnumerator IRecoverHp(int _hp, float _duration)
    {
        // The tick count compares i with _duration × 10 as floats, so 2.55 s gives 26 ticks. Each
        // tick clamps HP at base HP before refreshing the UI.
        for (int i = 0; i < _duration * 10; i++)
        {
            fence.m_HP += _hp;
            if (fence.m_HP >= fence.m_BaseHP) 
            {
                fence.m_HP = fence.m_BaseHP;
            }
            
            fence.UIFresh();
            yield return new WaitForSeconds(0.1f);
        }
    }
    void StopAnimation()
    {
        player.PlayBuffAnimation(0);
    }
    #endregion
    #region MitigateDamage
    /// <summary>
    /// mitigate is set outright, not added, so the newest cast's ratio is the one that applies.
    /// </summary>
    public void MitigateDamage(float ratio, float duration, int _index)
    {
        fence.mitigate = ratio;

		SkillManager.instance.skillUIs[_index].ShowSkillDescribe(duration, "DEF UP");
        SoundController.m_pIns.PlaySoundByNameSolo("buff");
        newPlayer.PlayerBufferAnim(WEAPON_COLOR.GREEN, duration);
        // Expiry resets mitigation to 0, not to an earlier value. A second cast inside the
        // duration replaces the pending timer.
        CancelInvoke("RecoverMitigate");
        Invoke("RecoverMitigate", duration);
    }

    void RecoverMitigate()
    {
        fence.mitigate = 0.0f;
    }
    #endregion
    #region FriendFury
    /// <summary>
    /// Acts only when a friend with a weapon is selected. The friend's first weapon damage is
    /// multiplied now and divided back after the duration, with buff animation 1 and then 0.
    /// </summary>
    public void FriendFury(float ratio, float duration, int _index)
    {
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            friend.currentEquipWeapons[0].weapon.damage *= ratio;
            StartCoroutine(RecoverFury(ratio, duration, _index));
            friend.PlayBuffAnimation(1);
        }        
    }

    IEnumerator RecoverFury(float _ratio, float _duration, int _index)
    {
        yield return new WaitForSeconds(_duration);
        friend.PlayBuffAnimation(0);
        friend.currentEquipWeapons[0].weapon.damage /= _ratio;
    }
    #endregion

    #region HalfHP
    public void HalfHPDamageUp(int rank, float ratio, int index)
    {
        fence.SetHalfHpSkill(rank, ratio, index);

    }

    /// <summary>
    /// The ratio DamageUPAllColor currently has applied, where 1 means none; it is divided out
    /// before the next ratio goes on.
    /// </summary>
    private float HalfHpRank = 1f;
    List<int> lastIndex = new List<int>();

    /// <summary>
    /// Levels replace rather than stack, because the previous ratio is divided out first. Example:
    /// damage 100 with ratio 1.2 gives 120. A later call with 1.5 gives 120 / 1.2 × 1.5 = 150.
    /// lastIndex keeps this call's index list.
    /// </summary>
    public void DamageUPAllColor(float _ratio, List<int> _indexs)
    {
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            battle.weapon.damage /= HalfHpRank;
            battle.weapon.damage *= _ratio;
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            friend.currentEquipWeapons[0].weapon.damage /= HalfHpRank;
            friend.currentEquipWeapons[0].weapon.damage *= _ratio;
        }
        HalfHpRank = _ratio;
        foreach (int i in _indexs)
        {
            if (i != -1)
            {

            }
        }
        foreach (int j in lastIndex)
        {
            if (j != -1)
            {
            }
        }
        lastIndex = _indexs;
    }

    /// <summary>
    /// Recalculates damage from the weapon data, which drops every multiplier applied so far.
    /// HalfHpRank is reset to 1 here.
    /// </summary>
    public void DamageResumeAll()
    {
        HalfHpRank = 1f;
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            battle.weapon.UpdateDamage();
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            friend.currentEquipWeapons[0].weapon.UpdateDamage();
        }
    }
    #endregion
    #region headShootUp
    /// <summary>
    /// Keeps only the largest ratio seen, and a lower value leaves the stored one unchanged.
    /// DamageMitigate, AddBaseHp and ResumeMana follow the same rule.
    /// </summary>
    public void HeadShotUp(float _ratio)
    {
        if (_ratio > GameRunningData.m_pIns.HeadShootRatio)
        {
            GameRunningData.m_pIns.HeadShootRatio = _ratio;
        }
    }
    #endregion
    #region MitigateUp
    public void DamageMitigate(float _ratio)
    {
        if (_ratio > GameRunningData.m_pIns.MitigateRatio)
        {
            GameRunningData.m_pIns.MitigateRatio = _ratio;
        }
    }
    #endregion
    #region ReduceReload
    /// <summary>
    /// Multiplies reload time of the player's weapons and the friend's first weapon. ResumeReload
    /// must get the same ratio to undo it. Example: 2 s × 0.8 = 1.6 s, and 1.6 / 0.8 = 2 s.
    /// </summary>
    public void ReduceReload(float _ratio)
    {
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            battle.weapon.reloadTime *= _ratio;
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            friend.currentEquipWeapons[0].weapon.reloadTime *= _ratio;
        }
    }
    public void ResumeReload(float _ratio)
    {
        foreach (WeaponBattle battle in player.currentEquipWeapons)
        {
            battle.weapon.reloadTime /= _ratio;
        }
        if (GameRunningData.m_pIns.selectFriend != null && GameRunningData.m_pIns.selectFriend.weapon != null)
        {
            friend.currentEquipWeapons[0].weapon.reloadTime /= _ratio;
        }
    }
    #endregion
    #region fenceUp
    /// <summary>
    /// The fence HP is refreshed only when the ratio actually rises.
    /// </summary>
    public void AddBaseHp(float _ratio)
    {
        if (_ratio > GameRunningData.m_pIns.BaseAddRatio)
        {
            GameRunningData.m_pIns.BaseAddRatio = _ratio;
            fence.HpRefresh();
        }
    }
    #endregion
    #region resumeMana
    public void ResumeMana(float _ratio)
    {

        if (_ratio > GameRunningData.m_pIns.ResumeManaRatio)
        {
            GameRunningData.m_pIns.ResumeManaRatio = _ratio;
        }
    }
    #endregion
    #region Hp reduce
    public void ChangeFireSkill(int _state, float _ratio)
    {

    }
    #endregion
    #region ak tear
    public void SnipeTear(float _duration, int _index)
    {
        StartCoroutine(SnipeTearEnd(_duration, _index));
    }

    IEnumerator SnipeTearEnd(float _duration, int _index)
    {
        yield break;
    }
    #endregion
}
