/// <summary>
/// Forwards a click to the menuController object's MenuController to buy a weapon.
/// </summary>
public class BuyWeaponButton : BaseButton
{
    private void Update()
    {
    }

    public override void clickAction()
    {
        this.menuController.GetComponent<MenuController>().buyWeapon();
    }
}
