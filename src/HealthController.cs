/*
 * Tracks hit points for player tanks, enemy tanks, SAM sites, helicopters and soldiers, and turns
 * each hit into sounds, particles, health-bar updates and death handling chosen by the object's
 * tag and name. getHitWithDamage is the entry point: it lowers health, refreshes TankStateEffects,
 * the UISlider and FillerBar, and on death goes through Delay or DelayedDestroy to destory, which
 * loosens parts and schedules DestroyAfterTime. Kill rewards are added to the shared Constants
 * totals. Update keeps enemy health bars over the unit on screen and sets the player's damage.
 * Start must run before any hit, since it sets totalHealth.
 */
using System;
using UnityEngine;

public class HealthController : MonoBehaviour
{
	private Camera mainCamera;

	public float damage;

	/// <summary>
	/// Base damage captured in Start; for the player tank Update rewrites damage from this value
	/// every frame, so direct edits to damage do not last there.
	/// </summary>
	private float actualDamage;

	public float health;

	public AudioClip ac;

	public GameObject HealthBarSlider;

	public GameObject explosionParticle;

	public GameObject hitParticleSystem;

	public AudioSource iamhit;

	public AudioSource enemyDown;

	public GameObject focusAim;

	/// <summary>
	/// Maximum health, used as the divisor for the slider ratio and for the one-third ad threshold.
	/// </summary>
	private float totalHealth;

	public float sliderHeight;

	public Action onDeath;

	public GameObject[] PartsToDestroyOnAir;

	public FillerBar healthBar;

	public int killCashValue;

	public int killGoldValue;

	private float TimeToReclaim;

	public GameObject body;

	private GameObject _player;

	/// <summary>
	/// Position saved when an enemy tank dies, so Delay, invoked 0.6 seconds later, spawns the
	/// explosion where the tank died.
	/// </summary>
	private Vector3 particle_pos;

	public Renderer[] toBlackenOnDeath;

	public Color deadColor;

	public GameObject gun;

	public GameObject turret;

	public Vector3 forceVectorGun;

	public Vector3 forceVectorTurret;

	public GameObject[] ObjectsToDisable;

	private static Action emptyAction;

	/// <summary>
	/// Set once the low-health ad has been shown, so it is shown only once per controller.
	/// </summary>
	public bool isshow;

	public float TotalHealth
	{
		get
		{
			return totalHealth;
		}
	}

	/// <summary>
	/// Unity applies inspector-serialized values after construction, and they replace these
	/// defaults.
	/// </summary>
	public HealthController()
	{
		sliderHeight = 40f;
		damage = 10f;
		health = 100f;
		// onDeath starts as a no-op, so it can be invoked without a null check.
		onDeath = (() => { });
		killCashValue = 700;
		TimeToReclaim = 2f;
	}

	private void Start()
	{
		actualDamage = damage;
		_player = GameObject.FindGameObjectWithTag("PlayerTank");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
		focusAim = GameObject.FindGameObjectWithTag("AimFocus");
		// Non-player units take their maximum from the inspector value of health; the four named
		// player tanks override both values with fixed totals, e.g. PlayerTank2 starts at 300 of
		// 300.
		totalHealth = health;
		if (base.gameObject.name == "PlayerTank1")
		{
			totalHealth = 200f;
			health = 200f;
		}
		else if (base.gameObject.name == "PlayerTank3")
		{
			totalHealth = 250f;
			health = 250f;
		}
		else if (base.gameObject.name == "PlayerTank4")
		{
			totalHealth = 270f;
			health = 270f;
		}
		else if (base.gameObject.name == "PlayerTank2")
		{
			totalHealth = 300f;
			health = 300f;
		}
	}

	private void Update()
	{
		if (base.gameObject.CompareTag("EnemyTank") || base.gameObject.CompareTag("SAM"))
		{
			// The bar is placed 20 pixels left of the unit's screen point and Screen.height /
			// sliderHeight above it; with the default 40 on a 1080-pixel screen that is 27 pixels
			// up.
			Vector3 screenPosition = mainCamera.WorldToScreenPoint(base.gameObject.transform.position);
			if (HealthBarSlider != null)
			{
				HealthBarSlider.transform.localPosition = new Vector3(screenPosition.x - 20f, screenPosition.y + Screen.height / sliderHeight, 0f);
			}
		}
		if (base.gameObject.CompareTag("PlayerTank"))
		{
			// While the aim focus is scaled on both axes and more than one enemy remains, damage
			// is halved, e.g. 10 becomes 5. The return keeps the line below from restoring full
			// damage.
			if (focusAim.transform.localScale.x != 1f && focusAim.transform.localScale.y != 1f)
			{
				if (UnityEngine.Object.FindObjectOfType<Tank3DLevelController>().RemainingEnemies() == 1)
				{
					damage = actualDamage;
				}
				else
				{
					damage = actualDamage / 2f;
				}
				return;
			}
			damage = actualDamage;
		}
	}

	/// <summary>
	/// Reports the health left after the given damage without applying it; health 100 and damage 30
	/// gives 70, and zero or less means the hit would be lethal.
	/// </summary>
	public float getExpectedDamage(float damage)
	{
		return health - damage;
	}

	public void getHitWithDamage(float damage)
	{
		if (base.gameObject.tag != "PlayerTank")
		{
			Constants.shotsEnemyengaged++;
			// This counter wraps back to 0 on the twentieth hit on a non-player unit, so it stays
			// within 0 to 19 and the enemy-engaged call below comes once every 20 hits.
			if (Constants.shotsEnemyengaged == 20)
			{
				Constants.shotsEnemyengaged = 0;
			}
		}
		else
		{
			// The check uses health before this hit is subtracted, so a 300-health tank shows the
			// ad on the first hit taken while below 100.
			if (!isshow && health < totalHealth / 3f)
			{
				isshow = true;
				GGManager.showAD(7);
			}
			Debug.Log("playertank health ----------" + health + " " + totalHealth);
		}
		// Soldiers play animator state 3, run onDeath and lose their health bar here, returning
		// before the shared path below.
		if (base.gameObject.name == "SoldierPrefab")
		{
			health -= damage;
			if (health <= 0f)
			{
				GetComponentInChildren<Animator>().SetInteger("State", 3);
				onDeath();
				UnityEngine.Object.Destroy(HealthBarSlider);
				return;
			}
		}
		// A unit already at zero or below returns here, so later hits trigger no further effects
		// or rewards from this method.
		if (health <= 0f)
		{
			return;
		}
		health -= damage;
		if (GetComponentInChildren<TankStateEffects>() != null)
		{
			GetComponentInChildren<TankStateEffects>().UpdateStateOnDamage(health, totalHealth);
		}
		if (HealthBarSlider != null)
		{
			HealthBarSlider.GetComponent<UISlider>().value = health / totalHealth;
		}
		if (base.gameObject.CompareTag("PlayerTank"))
		{
			UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Stop(Tank3DSoundManager.Sound.TankFire);
		}
		UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.HitExplosion);
		// Helicopters skip the tag branches below; on death they pay the rewards directly and call
		// destory without DelayedDestroy's blackening and debris.
		if (base.gameObject.name == "Helicopter_01")
		{
			if (health <= 0f)
			{
				if (HealthBarSlider != null)
				{
					UnityEngine.Object.Destroy(HealthBarSlider);
				}
				Constants.currentCash += killCashValue;
				Constants.currentCoin += killGoldValue;
				destory();
				onDeath();
			}
			return;
		}
		Vector3 position = base.transform.position;
		// Enemy tanks show the hit particle on every hit; on death the explosion and
		// DelayedDestroy wait 0.6 seconds through Delay, after PlayDeathAnimation has been
		// started.
		if (base.gameObject.CompareTag("EnemyTank"))
		{
			UnityEngine.Object.Instantiate(hitParticleSystem, position, Quaternion.Euler(new Vector3(0f, -170.0833f, 0f)));
			if (health <= 0f)
			{
				if (base.name != "SoldierPrefabBlockyTank" && base.name != "SoldierPrefab" && GetComponentInChildren<AIController>() != null && GetComponentInChildren<AIController>().canCallForHelp)
				{
					callHelpingNPC();
				}
				particle_pos = position;
				if (base.gameObject.GetComponentInChildren<EnemyAIController>() != null)
				{
					base.gameObject.GetComponentInChildren<EnemyAIController>().PlayDeathAnimation();
				}
				Invoke("Delay", 0.6f);
				if (UnityEngine.Object.FindObjectOfType<ZoomTutorial>() != null)
				{
					UnityEngine.Object.FindObjectOfType<ZoomTutorial>().IsTankDestroyed = true;
				}
				UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.enemydown);
			}
			else if (Constants.shotsEnemyengaged == 0 && 30f < health && health < 70f)
			{
				UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.enemyengaged);
			}
			// Dropping to minHealthForHelp or below calls helpers, provided this unit's
			// AIController allows it.
			if (GetComponentInChildren<AIController>() != null && health <= GetComponentInChildren<AIController>().minHealthForHelp && GetComponentInChildren<AIController>().canCallForHelp)
			{
				callHelpingNPC();
			}
		}
		else if (base.gameObject.CompareTag("PlayerTank"))
		{
			Invoke("startIMHITSoundAfterDelay", 0.3f);
			UnityEngine.Object.Instantiate(hitParticleSystem, position, Quaternion.Euler(new Vector3(0f, -170.0833f, 0f)));
			if (health <= 0f)
			{
				UnityEngine.Object.Instantiate(explosionParticle, position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
				DelayedDestroy();
			}
		}
		else if (base.gameObject.CompareTag("SAM") && health <= 0f)
		{
			UnityEngine.Object.Instantiate(explosionParticle, position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
			DelayedDestroy();
		}
		if (healthBar != null)
		{
			healthBar.updateBar(health);
		}
		// Other components on the same GameObject can react through these hooks;
		// DontRequireReceiver avoids an error when none of them implements one.
		if (health <= 0f)
		{
			SendMessage("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessage("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void startIMHITSoundAfterDelay()
	{
		if (base.GetComponent<RobotController>() != null && base.GetComponent<RobotController>().GetIsRobot())
		{
			UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.iamhitRobo);
		}
		else
		{
			UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.imhit);
		}
	}

	private void Delay()
	{
		UnityEngine.Object.Instantiate(explosionParticle, particle_pos, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
		DelayedDestroy();
	}

	/// <summary>
	/// Sends each EnemyTank-tagged unit with canGoForHelp and a matching batch toward the player's
	/// current position, skipping helicopters and blocky soldiers; the batch is this unit's batchId
	/// unless helperIsDifferentBatch selects batchIdForHelp.
	/// </summary>
	private void callHelpingNPC()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyTank");
		foreach (GameObject helper in enemies)
		{
			int batchId = GetComponentInChildren<AIController>().batchId;
			if (GetComponentInChildren<AIController>().helperIsDifferentBatch)
			{
				batchId = GetComponentInChildren<AIController>().batchIdForHelp;
			}
			if (helper != null && helper.name != "Helicopter_01" && helper.name != "SoldierPrefabBlockyTank" && helper.GetComponentInChildren<AIController>().canGoForHelp && helper.GetComponentInChildren<AIController>().batchId == batchId)
			{
				Vector3 position = GameObject.FindGameObjectWithTag("PlayerTank").transform.position;
				helper.GetComponent<NavMeshAgent>().SetDestination(position);
			}
		}
	}

	/// <summary>
	/// Pays the kill reward for non-player units, runs onDeath and removes the health bar; vehicles
	/// also lose their AI and navigation, decrement KillShotSetting.startKillShot, are tinted with
	/// deadColor and lose their tag.
	/// </summary>
	private void DelayedDestroy()
	{
		if (!CompareTag("PlayerTank"))
		{
			Constants.currentCash += killCashValue;
			Constants.currentCoin += killGoldValue;
		}
		onDeath();
		if (HealthBarSlider != null)
		{
			UnityEngine.Object.Destroy(HealthBarSlider);
		}
		if (base.gameObject.name != "SoldierPrefabBlockyTank" && base.gameObject.name != "SoldierPrefab")
		{
			if (CompareTag("EnemyTank"))
			{
				if (base.transform.GetComponentInChildren<EnemyAIController>() != null)
				{
					UnityEngine.Object.Destroy(base.transform.GetComponentInChildren<EnemyAIController>().gameObject);
				}
				UnityEngine.Object.Destroy(GetComponent<NavMeshAgent>());
				KillShotSetting.startKillShot--;
			}
			if (toBlackenOnDeath != null && toBlackenOnDeath.Length > 0)
			{
				for (int i = 0; i < toBlackenOnDeath.Length; i++)
				{
					if (toBlackenOnDeath[i] != null && toBlackenOnDeath[i].materials != null)
					{
						for (int j = 0; j < toBlackenOnDeath[i].materials.Length; j++)
						{
							toBlackenOnDeath[i].materials[j].color = deadColor;
						}
					}
				}
			}
			// With an empty tag the wreck no longer matches the EnemyTank searches in
			// callHelpingNPC or the tag checks in Update and getHitWithDamage.
			base.tag = string.Empty;
		}
		TankController tankController = GetComponent<TankController>();
		// Tanks freeze their rigidbody and hide particle and rocket children; other units disable
		// their SAM controllers, those controllers' colliders and their cannons.
		if (tankController != null)
		{
			base.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
			{
				particle.gameObject.SetActive(false);
			}
			foreach (RocketController rocket in GetComponentsInChildren<RocketController>())
			{
				rocket.gameObject.SetActive(false);
			}
		}
		else
		{
			foreach (Tank3DSAMController samController in GetComponentsInChildren<Tank3DSAMController>())
			{
				samController.enabled = false;
				samController.collider.enabled = false;
			}
			foreach (Tank3DSAMCannon cannon in GetComponentsInChildren<Tank3DSAMCannon>())
			{
				cannon.Deactivate();
			}
		}
		// Integer Random.Range excludes the maximum, so the gun and turret get horizontal impulses
		// from -10 to 9 on x and z, keeping the inspector's y.
		int minX = -10;
		int maxX = 10;
		int minZ = -10;
		int maxZ = 10;
		// The Rigidbody check keeps a repeat call from adding a second body and launching the part
		// again.
		if (gun != null && gun.GetComponent<Rigidbody>() == null)
		{
			gun.AddComponent<Rigidbody>();
			gun.AddComponent<BoxCollider>();
			forceVectorGun.Set(UnityEngine.Random.Range(minX, maxX), forceVectorGun.y, UnityEngine.Random.Range(minZ, maxZ));
			gun.rigidbody.AddForce(forceVectorGun, ForceMode.Impulse);
		}
		if (turret != null && turret.GetComponent<Rigidbody>() == null)
		{
			turret.AddComponent<Rigidbody>();
			turret.AddComponent<BoxCollider>();
			forceVectorTurret.Set(UnityEngine.Random.Range(minX, maxX), forceVectorTurret.y, UnityEngine.Random.Range(minZ, maxZ));
			turret.rigidbody.AddForce(forceVectorTurret, ForceMode.Impulse);
		}
		destory();
	}

	public void DestroyAfterTime()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Gives each listed part a gravity rigidbody and a box collider so it falls loose, plays the
	/// tank explosion, then schedules DestroyAfterTime to remove the whole GameObject.
	/// </summary>
	public void destory()
	{
		foreach (GameObject part in PartsToDestroyOnAir)
		{
			if (part != null && part.GetComponent<Rigidbody>() == null)
			{
				part.AddComponent<Rigidbody>();
				part.AddComponent<BoxCollider>();
				part.GetComponent<Rigidbody>().useGravity = true;
			}
		}
		UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.tankexplosion);
		// Level 3 removes the wreck after TimeToReclaim (2 seconds), while every other level waits 5.
		if (Constants.Selected_Level == 3)
		{
			Invoke("DestroyAfterTime", TimeToReclaim);
		}
		else
		{
			Invoke("DestroyAfterTime", 5f);
		}
	}
}
