using UnityEngine;

public class ControlCannon : MonoBehaviour {
    public bool canShoot;              //indicates if it can fire(user click and process turn)
    public bool newPos;
    public bool isShooting;
    public float smoothRotation = 0.2f;
    public float shootingThreshold = 0.1f;       //threshold in which the player can shoot    
    Vector3 targetPos;

	// Use this for initialization
	void Start () {
        canShoot = false;
        newPos = false;
	}

    // Update is called once per frame
    void Update()
    {
        if (!GameMaster.pausedGame && !GameMaster.playerDead && !GameMaster.alreadyWon)
        {
            if (Input.GetMouseButton(0))
            {
                updateTarget(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
            else
            {
                isShooting = false;
            }
            updateAngle();
        }
    }
	
    public void updateTarget(Vector3 pos)
    {
        if (pos.y >= transform.position.y - 0.2f)
        {
            newPos = true;
            targetPos = pos;

            if (targetPos.y < transform.position.y + 0.001f)
            {
                targetPos.y = transform.position.y + 0.001f;
            }
        }
    }

    

    //we update the cannon rotation so we can face the target (user clicked pos - float way)
    public void updateAngle()
    {        
        Quaternion oldRotation = transform.rotation;
        Vector3 targetDif = targetPos - transform.position;
        float angle = Mathf.Atan2(targetDif.y, targetDif.x) * Mathf.Rad2Deg;
        Quaternion quat = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, quat, Time.deltaTime * smoothRotation);                
        
        float angleBetween = Quaternion.Angle(oldRotation, transform.rotation);

        if(angleBetween < shootingThreshold && newPos)
        {
            canShoot = true;
            newPos = false;
        }
        else
        {
            canShoot = false;
        }
    }
}
