/*
 * Radial menu entry for one weapon slot. Hovering selects it. Releasing the mouse over its
 * collider while it is selected and enabled makes GameMaster switch to weaponNum and then calls
 * clickChooseWeapon. getSprite and getTransform return the last child's sprite and transform, or
 * null when there are no children.
 */
using UnityEngine;

public class chooseWeaponRadial : RadialButton {
    public int weaponNum;

    private GameMaster gameMaster;
	// Use this for initialization
	protected override void Start () {
        base.Start();
        gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
	}
	
	// Update is called once per frame
	void Update () {	
	}

    public Sprite getSprite()
    {
        Sprite s = null;
        foreach (Transform child in transform)
        {
            s = child.gameObject.GetComponent<SpriteRenderer>().sprite;
        }
        return s;
    }

    public Transform getTransform()
    {
        Transform s = null;
        foreach (Transform child in transform)
        {
            s = child;
        }
        return s;
    }

    void OnMouseUp()
    {        
        if (isSelected && isEnabled  )
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // OnMouseUp fires on the object where the press began, so the pointer is checked again
            // to require the release to be over this entry.
            if(collider2D.OverlapPoint(new Vector2(mousePos.x, mousePos.y)))
            {
                gameMaster.changeWeapon(weaponNum);
                gameMaster.clickChooseWeapon();
            }
        }
    }

    void OnMouseEnter()
    {
        // Hover changes are ignored while paused, so the selection cannot change then.
        if(isEnabled && !GameMaster.pausedGame)
        {
            select();
        }
    }

    void OnMouseExit()
    {
        if(isSelected && !GameMaster.pausedGame)
        {
            unselect();
        }
    }

    /// <summary>
    /// Empty override, so pressing does nothing. Selection comes only from hovering.
    /// </summary>
    protected override void OnMouseDown()
    {        
    }    
}
