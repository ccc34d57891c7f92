using UnityEngine;

public class marketButton : BaseButton 
{
    public string sku;

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Buys the SKU set on this button; purchaseProduct also sets the pending flag and disables the
    /// market buttons.
    /// </summary>
    public override void clickAction()
    {
        OpenIABManager._processingPayment = true;
        OpenIABManager.purchaseProduct(sku);
    }
}
