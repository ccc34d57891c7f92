/*
 * Continuous flamethrower built on BaseWeapon. While the mouse is held it fires every 0.1 s. The
 * first shot starts the looping sound and the particle system, and every shot spawns five collider
 * objects across plus or minus 10 degrees. Releasing the button stops particles and sound.
 * initParticles must run before any shot, because shoot and Update use flameParticles.
 * cleanBeforeDestroy removes the sound object and particle system, which are not children of this
 * weapon.
 */
using UnityEngine;

public class FlameWeapon : BaseWeapon {
    public GameObject flameSystemPrefab;
    public GameObject flameColliderPrefab;

    public GameObject flameSystem;
    
    protected ParticleSystem flameParticles;    
    protected bool shooting;
    protected GameObject flameSound;
    protected AudioSource flameSource;
	// Set on AddComponent, before GameMaster.attachWeapon divides it by the density.
	protected override void Awake () {
        base.Awake();
        secondsPerShot = 0.1f;
	}

	// Use this for initialization
	protected override void Start () {
        base.Start();
        shooting = false;
        // Set in Start, so editor values for numBullets and shootingArch are overwritten.
        numBullets = 5;
        shootingArch = 10;

        // Created unparented, which is why cleanBeforeDestroy destroys it explicitly.
        flameSound = new GameObject ("flameSound");
		flameSource = flameSound.AddComponent <AudioSource>();
		
		flameSource.clip = Resources.Load<AudioClip> ("gasStove");
		flameSource.loop = true;
		flameSource.volume = 1.0f;
		flameSource.pitch = 1.0f;
        flameSource.playOnAwake = false;
	}

    public void initParticles()
    {
        flameSystem = Instantiate(flameSystemPrefab, shootingPoint.transform.position, shootingPoint.transform.rotation) as GameObject;        
        flameParticles = flameSystem.GetComponent<ParticleSystem>();
        flameParticles.transform.parent = shootingPoint;
        flameParticles.transform.Rotate(90, 0, 0);
        flameParticles.transform.Rotate(0, 90, 0);
    }

    protected override void Update()
    {
        base.Update();
        // Runs after base.Update, so releasing the button stops the effects in the same frame.
        if(shooting && !Input.GetMouseButton(0))
        {
            flameParticles.Stop();
            flameSource.Stop();                        
            shooting = false;
        }
    }

    protected override bool canShoot()
    {        
        // Ignores the cannon's aim state, so flames start on press, limited only by
        // secondsPerShot.
        return Input.GetMouseButton(0);
    }

    protected override void shoot()
    {
        if(!shooting)
        {
            flameSource.Play ();
            flameParticles.Play();            
            shooting = true;
        }
        float initialAngle = shootingPoint.eulerAngles.z;
        float beg = initialAngle - shootingArch;
        float end = initialAngle + shootingArch ;
        float increment = (end - beg) / (numBullets - 1);
        for (int i = 0; i < numBullets; i++)
        {                       
            GameObject collider = Instantiate(flameColliderPrefab, shootingPoint.position, shootingPoint.rotation) as GameObject;
            collider.transform.eulerAngles = new Vector3(0, 0, beg);
            // Colliders outlive a particle by 15%: 1.15 s for a 1 s particle lifetime.
            Destroy(collider, flameParticles.startLifetime * 1.15f);
            beg += increment;
        }
        lastShot = Time.time;
    }
    public override void cleanBeforeDestroy()
    {
        Destroy(flameSound);
        Destroy(flameSystem);
    }
}
