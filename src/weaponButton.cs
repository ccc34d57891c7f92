/*
 * When selected, this radial button tells MenuController to select weaponNum. selectWithoutSound
 * marks it selected, informs the parent RadialGroup by idNum and sets the pressed sprite directly.
 */
using UnityEngine;

public class weaponButton : RadialButton
{
    public int weaponNum;

    private void Update()
    {
    }

    protected override void actionWhenSelected()
    {
        menuController.GetComponent<MenuController>().selectWeapon(weaponNum);
    }

    public void selectWithoutSound()
    {
        isSelected = true;
        gameObject.transform.parent.gameObject.GetComponent<RadialGroup>().select(idNum);
        spriterenderer.sprite = pressedButtonSprite;
    }
}
