/*
 * Fires bullet prefabs from the first child transform, rate-limited and driven by Update. Once
 * secondsPerShot has passed and the game is not won, lost or paused, canShoot decides whether to
 * fire and shoot spawns one bullet or a fan of them. Aiming is handed to the ControlCannon found
 * by name. The default canShoot re-aims it from the held mouse and fires while the cannon can
 * shoot or is already shooting. After each shot a halo sprite fades out.
 */
using UnityEngine;

public class BaseWeapon : MonoBehaviour {
    public Transform shootingPoint;
    public GameObject bulletPrefab;
    public SpriteRenderer shootingHalo;
    public AudioClip shotSound;
    public float shootingThreshold = 1.0f;
    public float shotsPerSecond = 1.0f;
    public float secondsPerShot = 0.5f;
    public float shotDeviation = 0.0001f;
    public int numBullets = 1;
    public float shootingArch = 0.0001f;
    public float shootingHaloTime = 6.0f;    
    public float shootingHaloStartAlfa = 0.8f;
    public float soundVolume = 1.0f;

    protected float shootingHaloPerc = 1.0f;
    protected float lastShot;   
    protected ControlCannon controlCannon;
    protected GameMaster gameMaster;

    protected virtual void Awake()
    {
        // The shooting point must be child 0. The halo is looked up only when that point has
        // children, and a child named ShootingHalo must then exist.
        shootingPoint = transform.GetChild(0);
        if(shootingPoint.childCount > 0)
        {
            shootingHalo = shootingPoint.Find("ShootingHalo").gameObject.GetComponent<SpriteRenderer>();   
        }
    }

	protected virtual void Start () {
        controlCannon = GameObject.Find("Cannon").GetComponent<ControlCannon>();
        // Starting from the current time delays the first shot by secondsPerShot.
        lastShot = Time.time;
	}
	
	protected virtual void Update () {        
        // The rate comes from secondsPerShot: 0.5 allows at most two shots per second.
        if (lastShot + secondsPerShot < Time.time && !GameMaster.alreadyWon && !GameMaster.playerDead && !GameMaster.pausedGame)
        {            
            if(canShoot())
            {
                lastShot = Time.time;
                shoot();                
                // Restarts the halo fade from shootingHaloStartAlfa on the next lines.
                shootingHaloPerc = 0.0f;
            }
        }
        if(shootingHalo != null && shootingHaloPerc <= 1.0f)
        {
            // With shootingHaloTime 6 the fraction goes from 0 to past 1 in about a sixth of a
            // second, and alpha reaches 0. The fade then stops updating until the next shot.
            shootingHaloPerc += Time.deltaTime * shootingHaloTime;
            Color newColor = shootingHalo.color;
            newColor.a = Mathf.Lerp(shootingHaloStartAlfa, 0.0f, shootingHaloPerc);
            shootingHalo.color = newColor;
        }
	}    
    protected virtual bool canShoot()
    {        
        if (Input.GetMouseButton(0))
        {
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            controlCannon.updateTarget(targetPos);            
            controlCannon.updateAngle();
        }
        // ControlCannon clears isShooting only when the mouse is released, so a held button keeps
        // this true between aim settlements.
        return controlCannon.canShoot || controlCannon.isShooting;
    }
    protected virtual void shoot()
    {
        // Consuming canShoot and setting isShooting lets a held button keep firing at the rate
        // limit without the cannon having to settle again.
        controlCannon.canShoot = false;
        controlCannon.isShooting = true;
        
        if (numBullets == 1)
        {
            GameObject clone = Instantiate(bulletPrefab, shootingPoint.position, shootingPoint.rotation) as GameObject;
            // Each bullet gets a random extra z rotation within plus or minus shotDeviation
            // degrees.
            float deviation = Random.Range(-shotDeviation, shotDeviation);            
            clone.transform.Rotate(0, 0, deviation);
        }
        else
        {
            float initialAngle = shootingPoint.eulerAngles.z;
            float beg = initialAngle - shootingArch;
            float end = initialAngle + shootingArch ;
            // Spreads bullets evenly over plus or minus shootingArch. For example, 5 bullets with
            // arch 10 around z=90 come out at 80, 85, 90, 95 and 100, each then jittered.
            float increment = (end - beg) / (numBullets - 1);
            for(int i=0; i<numBullets; i++)
            {
                GameObject clone = Instantiate(bulletPrefab, shootingPoint.position, shootingPoint.rotation) as GameObject;
                clone.transform.eulerAngles = new Vector3(0, 0, beg);
                float deviation = Random.Range(-shotDeviation, shotDeviation);
                clone.transform.Rotate(0, 0, deviation);
                beg += increment;
            }
        }
        if (shotSound != null)
        {            
            AudioSource.PlayClipAtPoint(shotSound, Camera.main.transform.position, soundVolume);
        }
        lastShot = Time.time;
    }

    /// <summary>
    /// Empty hook. Subclasses override it to destroy objects they created outside their own
    /// hierarchy, as FlameWeapon does.
    /// </summary>
    public virtual void cleanBeforeDestroy()
    {
    }
}
