/*
 * An enemy on a dungeon tile. InitEnemy sets its type, scales damage and HP by its data row's
 * multipliers, marks boss status, spawns a pooled model and subscribes to boss events. A tap hands
 * the enemy to FightController, which calls Attack and GotHit. When HP reaches zero, Died spawns
 * effects and a corpse, frees the tile, disposes the enemy and reveals any loot held in
 * SpawnOnDeath. While a boss is uncovered, every other subscribed enemy carries that boss's
 * BossDamageBoost in ExtraDmg until BossRemoved subtracts it.
 */
using UnityEngine;
using Google2u;
using PathologicalGames;

public class Enemy: MonoBehaviour {
  UncoverableStuff uStuff;
  public UncoverableStuff UStuff {
    get {
      if (uStuff == null) {
        uStuff = GetComponent<UncoverableStuff>();
      }
      return uStuff;
    }
  }
  #region Type relevant
  Enemies.rowIds type;
  public Enemies.rowIds Type {
    get { return type; }
    private set { 
      type = value; 
      // Marking the row dirty makes the next DataRow read fetch the row for the new type instead
      // of returning the cached one.
      dataRowDirty = true; 
    }
  }
  bool dataRowDirty = false;
  EnemiesRow dataRow;
  EnemiesRow DataRow {
    get {
      if (dataRowDirty || dataRow == null) {
        dataRow = Enemies.Instance.GetRow(Type);
        dataRowDirty = false;
      }
      return dataRow;
    }
  }
  #endregion
  #region Stats
  #region Hp
  int maxHP = 0;
  int MaxHP {
    get { return maxHP; }
    set { maxHP = value; }
  }
  int hp = 0;
  public int HP {
    get { return hp; }
    private set {
      // Values are clamped to 0..MaxHP, so MaxHP must be assigned first, as InitEnemy does. Only a
      // real change refreshes the UI or runs Died, so Died runs once per drop to zero.
      int newHp = Mathf.Clamp(value, 0, MaxHP);
      if (hp != newHp) {
        hp = newHp;
        RefreshUI();
        if (hp <= 0) {
          Died();
        }
      }
    }
  }
  #endregion
  #region Dmg
  int dmg = 0;
	int Dmg {
    get { return dmg; }
    set { dmg = value; RefreshUI(); }
  }

  int extraDmg = 0;
  int ExtraDmg {
    get { return extraDmg; }
    set { extraDmg = value; RefreshUI(); }
  }

  int TotalDmg {
    get { return Dmg + ExtraDmg; }
  }
  #endregion
  #region Init
  public int Initiative {
    get {
      return DataRow._Initiative;
    }
  }
  #endregion
  #endregion
  #region Boss
  bool boss;
  public bool Boss {
    get { return boss; }
    private set { boss = value; RefreshUI(); }
  }
  int bossDamageBoost = 2;
  public int BossDamageBoost {
    get {
      // The boost grows by one per dungeon after the first: dungeon 1 gives 2 and dungeon 4 gives
      // 5. It reads the player's current dungeon on every call.
      return bossDamageBoost + (Player.Instance.CurrentDungeonNumber - 1);
    }
  }
  #endregion
  public void InitEnemy(Enemies.rowIds type, int hp, int dmg, bool boss) {
    Type = type;
    // Clearing ExtraDmg starts each initialization without a boss boost.
    ExtraDmg = 0;
    // For example, dmg 4 with _DMG_mult 1.5 gives 6. HP is scaled the same way, and HP is set
    // after MaxHP so the clamp allows the full value.
    Dmg = Mathf.RoundToInt(dmg * DataRow._DMG_mult);
    MaxHP = Mathf.RoundToInt(hp * DataRow._HP_mult);
    HP = MaxHP;
    Boss = boss;
    this.CreateModel(
      (ENEMY_MODEL)System.Enum.Parse(typeof(ENEMY_MODEL), DataRow._Model)
    );
    // Both handlers are removed again in SM_Dispose.
    DungeonManager.Instance.DungeonFloorController.BossUncovered += BossUncovered;
    DungeonManager.Instance.DungeonFloorController.BossRemoved += BossRemoved;
  }

  #region Model
  public Transform modelParent;
  ModelController modelController;
  void CreateModel(ENEMY_MODEL enemyModel) {
    // Any previous model goes back to the pool first, so the enemy holds only one model.
    this.DestroyModel();
    Transform enemyModelPrefab = DungeonManager.Instance.EnemyManager.modelDatabase.GetEnemyModelPrefab(
      enemyModel
    );
    Transform modelTr = PoolManager.Pools["Enemies"].Spawn(enemyModelPrefab);
    modelTr.parent = modelParent;
    modelTr.localPosition = Vector3.zero;
    modelController = modelTr.gameObject.GetComponent<ModelController>();
  }
  void DestroyModel() {
    if (modelController != null) {
      modelController.transform.parent = PoolManager.Pools["Enemies"].group;
      PoolManager.Pools["Enemies"].Despawn(
        modelController.transform
      );
      modelController = null;
    }
  }
	#endregion
	#region UI
  int stunnedForTurns = 0;
  public int StunnedForTurns {
    get { return stunnedForTurns; }
    set {
      if (stunnedForTurns != value) {
        stunnedForTurns = value;
        RefreshUI();
      }
    }
  }
  public bool IsStunned {
    get { return StunnedForTurns > 0; }
  }

  EnemyUI ui;
  EnemyUI UI {
    get {
      if (ui == null) {
        ui = GetComponent<EnemyUI>();
      }
      return ui;
    }
  }

  void RefreshUI() {
    UI.hpText.text = "" + HP;
    UI.dmgText.text = "" + TotalDmg;
    UI.stunnedGO.SetActive(IsStunned);
    UI.stunnedTurnsText.text = "" + StunnedForTurns;
    UI.bossIcon.SetActive(Boss);
  }
  #endregion
  void SM_GotUncovered() {
    // The tile is a block source only while this enemy is uncovered, and Died clears the flag
    // again.
    UStuff.Tile.BlockSource = true;
    DungeonManager.Instance.DungeonFloorController.AddUncoveredEnemy(this);
  }

  void SM_StuffTapped() {
    DungeonManager.Instance.FightController.ResolveEnemyTap(this);
  }

  public void Attack(DungeonHero hero) {
    AudioMaster.Instance.PlayFight();
    Thinksquirrel.Utilities.CameraShake.ShakeAll();
    hero.GotHit(TotalDmg);
    if (modelController != null) {
      modelController.Attack();
    }
  }

  public void GotHit(int dmg) {
    // The stats record only the HP actually removed: 10 damage to an enemy with 3 HP adds 3.
    BrivaVia.Lantelin.Stats.DamageDealt.Add(
      Mathf.Min(dmg, HP)
    );
    HP -= dmg;
    // Hit feedback runs only if the enemy survives, because a killing blow has already run Died
    // through the HP setter.
    if (HP > 0) {
      if (dmg > 0) {
        UI.ShowHitInfo("-" + dmg);
        UI.HPStatChanged();
      }
      if (modelController != null) {
        modelController.Hit();
      }
    }
  }

  public ParticleSystem onDieParticlesPrefab;
	public Transform corpsePrefab;

  void Died() {
    AudioMaster.Instance.PlayGotHit();
    BrivaVia.Lantelin.Stats.KilledEnemies.Add(1);
    if (onDieParticlesPrefab != null) {
      PoolManager.Pools["Particles"].Spawn(
        onDieParticlesPrefab, transform.position, Quaternion.identity
      );
    }
    if (corpsePrefab != null) {
      Transform corpse = PoolManager.Pools["Enemies"].Spawn(
        corpsePrefab, transform.position, Quaternion.identity
      );
      bool flip = Random.value < 0.5f;
      float scale = Random.Range(0.9f, 1.1f);
      // A negative x scale mirrors the corpse, and its size varies between 90% and 110%.
      corpse.localScale = new Vector3(flip ? -scale : scale, scale, 1);
    }
    DungeonManager.Instance.DungeonFloorController.EnemyKilled();
    // SpawnOnDeath is cleared before UStuff.Dispose so that SM_Dispose does not dispose the held
    // loot. The loot is then shown and uncovered on the freed tile.
    var spawnOnDeath = this.SpawnOnDeath;
    this.SpawnOnDeath = null;
    UStuff.Tile.BlockSource = false;
    UStuff.Dispose();
    if (spawnOnDeath != null) {
      spawnOnDeath.gameObject.SetActive(true);
      spawnOnDeath.Tile.SpawnOnUncover = spawnOnDeath;
      spawnOnDeath.GotUncovered();
    }
  }

  UncoverableStuff spawnOnDeath;
  public UncoverableStuff SpawnOnDeath {
    get { return spawnOnDeath; }
    set { 
      spawnOnDeath = value;
      // Assigning loot attaches it to this enemy's tile and hides it until Died reveals it.
      // Assigning null only clears the field.
      if (spawnOnDeath != null) {
        spawnOnDeath.Tile = UStuff.Tile;
        spawnOnDeath.transform.parent = UStuff.Tile.transform;
        spawnOnDeath.transform.localPosition = Vector3.zero;
        spawnOnDeath.gameObject.SetActive(false);
      }
    }
  }

  void SM_Dispose() {
    // If the enemy is disposed without dying, its hidden loot is activated and disposed along with
    // it rather than left on the tile.
    if (SpawnOnDeath != null) {
      SpawnOnDeath.gameObject.SetActive(true);
      SpawnOnDeath.Dispose();
      SpawnOnDeath = null;
    }
    DungeonManager.Instance.DungeonFloorController.BossUncovered -= BossUncovered;
    DungeonManager.Instance.DungeonFloorController.BossRemoved -= BossRemoved;
    StunnedForTurns = 0;
    DungeonManager.Instance.DungeonFloorController.RemoveUncoveredEnemy(this);
    this.DestroyModel();
    DungeonManager.Instance.EnemyManager.DespawnEnemy(transform);
  }

  #region Perks

  public void Demoralize(int dmgAmount) {
    int beforeDemoralization = this.Dmg;
    // Damage never drops below 1. For example, Dmg 3 with amount 5 gives 1 and shows "-2". An
    // enemy already at 1 shows no popup.
    int remainningDmg = Mathf.Max(1, Dmg - dmgAmount);
    Dmg = remainningDmg;
    if (remainningDmg < beforeDemoralization) {
      UI.ShowDmgInfo("" + (remainningDmg - beforeDemoralization));
      UI.DmgStatChanged();
    }
  }

  void BossUncovered(Enemy boss) {
    // A boss does not boost itself, only the other subscribed enemies.
    if (boss.GetInstanceID() != GetInstanceID()) {
      ExtraDmg += boss.BossDamageBoost;
    }
  }

  void BossRemoved(Enemy boss) {
    if (boss.GetInstanceID() != GetInstanceID()) {
      ExtraDmg -= boss.BossDamageBoost;
    }
  }
  #endregion
}
