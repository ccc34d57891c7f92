/*
 * Drives the shop menu. It shows GameData's money, wave and counter. For the selected item it
 * shows either the purchase price or the upgradeable properties, and it turns button clicks into
 * GameData purchases. weaponSelected chooses the view: below 10 is a weapon, 10 the house and 11
 * the turret, and the last two read house data at index weaponSelected-10. The selection and buy
 * methods change GameData or the selection fields, then call updateGui, which rewrites every
 * label. The two popup methods set windowOpen and switch off the other controls until closeWindow
 * restores them.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	
	public GameObject weaponName;
	public GameObject weaponPrice;
	public GameObject[] weaponProperties;
	public GameObject[] weaponPropertyValues;
	public GameObject[] weaponPropertyPrices;
	public GameObject propertyDescription;
	public GameObject radialGroupProperties;
	public GameObject radialGroupWeapons;
	public GameObject buyUpgradeButton;
	public GameObject buyWeaponButton;
	public GameObject moneyButton;
	public GameObject goButton;

	public GameObject waveNum;
	public GameObject todayNum;
	public GameObject gameMoney;
	public GameObject stringMoney;
	public GameObject stringDay;
	public GameObject stringGames;
	public GameObject stringToday;
	
	public GameObject windowPrefab;
	
	/// <summary>
	/// propertySelected is -1 when no property row is chosen, which hides the description and
	/// disables Upgrade.
	/// </summary>
	public int weaponSelected;
	public int propertySelected;
	/// <summary>
	/// clickedExit latches after the first Escape so the exit is requested only once. windowOpen
	/// blocks Escape while a popup is up.
	/// </summary>
	public bool clickedExit;
	public bool windowOpen;
	
	// Use this for initialization
	void Start () {
		clickedExit = windowOpen = false;
		initStrings();
		//obtenemos el Ã­ndice del arma a la que tenemos que cambiar
		GameObject newButton = radialGroupWeapons.GetComponent<RadialGroup>().buttons[GameData.currentWeapon];
		newButton.GetComponent<weaponButton>().selectWithoutSound();
		selectWeapon(GameData.currentWeapon);
		propertySelected = -1;
		updateGui();
		clickedExit = false;
	}

	private void initStrings() {
		stringMoney.GetComponent<TextScript>().changeText(GameStrings.getMenu(4));
		stringDay.GetComponent<TextScript>().changeText(GameStrings.getMenu(5));
		stringGames.GetComponent<TextScript>().changeText(GameStrings.getMenu(6));
		stringToday.GetComponent<TextScript>().changeText(GameStrings.getMenu(7));
	}
		
	void Update (){

		// The parent's AnimatorScript performs the actual exit to MainMenu.
		if(Input.GetKeyDown(KeyCode.Escape) && !clickedExit && !windowOpen) {
			clickedExit = true;
			transform.parent.gameObject.GetComponent<AnimatorScript>().menuDisappear("MainMenu", false);
		}
	}

	public void updateGui() {
		gameMoney.GetComponent<TextScript>().changeText(GameData.gameMoney.ToString());
		// currentWave is shown one-based: a stored 0 displays as 1.
		waveNum.GetComponent<TextScript>().changeText((GameData.currentWave + 1).ToString());
		todayNum.GetComponent<TextScript>().changeText(GameData.gameCounter.ToString());
		// A value above 11 matches no branch, so only the three header numbers are refreshed.
		if(weaponSelected < 10)
			updateGuiWeapon ();
		else if(weaponSelected == 10)
			updateGuiHouse ();
		else if(weaponSelected == 11)
			updateGuiTurret();
	}
	
	public void updateGuiWeapon() {
		int weapon = weaponSelected;
		weaponName.GetComponent<TextScript>().changeText(GameStrings.getWeaponName(weapon));
		// An owned weapon shows its property rows; an unowned one shows only its purchase price
		// and an enabled Buy button.
		if(GameData.boughtWeapon(weapon)) {
			radialGroupProperties.SetActive(true);
			weaponPrice.SetActive(false);
			// The label, value and price arrays and the radial buttons are indexed in parallel, so
			// each needs at least numWeaponProperties entries.
			for(int i = 0; i < GameData.numWeaponProperties; i++) {
				string propertyText = GameStrings.getWeaponProperty(weapon, i);
				// A property with empty text is treated as absent: its label and radial button are
				// hidden instead of filled.
				if(propertyText == string.Empty) {
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(false);
					weaponProperties[i].SetActive(false);
				} else {
					weaponProperties[i].SetActive(true);
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(true);
					weaponProperties[i].GetComponent<TextScript>().changeText(propertyText);
					// Format 0.## drops trailing zeros and keeps at most two decimals: 2.0 shows
					// as 2, 3.14159 as 3.14.
					weaponPropertyValues[i].GetComponent<TextScript>().changeText(GameData.getProperty (weapon, i).ToString("0.##"));
					float numPrice = GameData.getPrice(weapon, i);
					// A negative price marks a property that cannot be raised further, and it is
					// shown as Max.
					if(numPrice >= 0) 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText(numPrice.ToString());
					else 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText("Max");
				}
			}
			if(propertySelected >= 0) {
				propertyDescription.SetActive(true);
				string property = GameStrings.getWeaponDescription(weapon, propertySelected);
				// Below max level the description gains a next-value line and Upgrade is enabled;
				// at max level only the description shows and Upgrade is disabled.
				if(!GameData.isMaxLevelProperty(weapon, propertySelected)) {
					property += "\n"+GameStrings.getMenu(22) + GameData.nextLevelProperty(weapon, propertySelected).ToString("0.##");
					buyUpgradeButton.GetComponent<BaseButton>().enable();
				} else {
					buyUpgradeButton.GetComponent<BaseButton>().disable();
				}
				propertyDescription.GetComponent<TextScript>().changeText(property);
			} else {
				propertyDescription.SetActive(false);
				buyUpgradeButton.GetComponent<BaseButton>().disable();
			}			
		} else {
			// Resetting the choice means buySelected, which needs propertySelected >= 0, does
			// nothing for a weapon that isn't owned.
			propertySelected = -1;
			weaponPrice.GetComponent<TextScript>().changeText(GameData.buyWeaponPrices[weapon].ToString());
			cleanProperties();
			weaponPrice.SetActive(true);
			buyWeaponButton.GetComponent<BaseButton>().enable();
			buyUpgradeButton.GetComponent<BaseButton>().disable();
		}
	}
	
	public void updateGuiTurret() {
		int weapon = weaponSelected-10;
		weaponName.GetComponent<TextScript>().changeText(GameStrings.getHouseName(weapon));
		// The turret counts as owned when its first house property is above zero. Otherwise its
		// first house price is shown as the purchase cost.
		if(GameData.getHouseProperty(weapon,0) > 0) {
			radialGroupProperties.SetActive(true);
			weaponPrice.SetActive(false);
			for(int i = 0; i < GameData.numHouseProperties; i++) {
				string propertyText = GameStrings.getHouseProperty(weapon, i);
				if(propertyText == string.Empty) {
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(false);
					weaponProperties[i].SetActive(false);
				} else {
					weaponProperties[i].SetActive(true);
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(true);
					weaponProperties[i].GetComponent<TextScript>().changeText(propertyText);
					weaponPropertyValues[i].GetComponent<TextScript>().changeText(GameData.getHouseProperty(weapon, i).ToString("0.##"));
					float numPrice = GameData.getHousePrice(weapon, i);
					if(numPrice >= 0) 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText(numPrice.ToString());
					else 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText("Max");
				}
			}
			if(propertySelected >= 0) {
				propertyDescription.SetActive(true);
				string property = GameStrings.getHouseDescription(weapon, propertySelected);
				if(!GameData.isMaxLevelHouseProperty(weapon, propertySelected)) {
					property += "\n"+GameStrings.getMenu(22) + GameData.nextLevelHouseProperty(weapon, propertySelected).ToString("0.##");
					buyUpgradeButton.GetComponent<BaseButton>().enable();
				} else {
					buyUpgradeButton.GetComponent<BaseButton>().disable();
				}
				propertyDescription.GetComponent<TextScript>().changeText(property);
			} else {
				propertyDescription.SetActive(false);
				buyUpgradeButton.GetComponent<BaseButton>().disable();
			}			
		} else {
			propertySelected = -1;
			weaponPrice.GetComponent<TextScript>().changeText(GameData.getHousePrice(weapon, 0).ToString());
			cleanProperties();
			weaponPrice.SetActive(true);
			buyWeaponButton.GetComponent<BaseButton>().enable();
			buyUpgradeButton.GetComponent<BaseButton>().disable();
		}
	}
	
	/// <summary>
	/// Same layout as the owned branch of updateGuiTurret but with no ownership check, so the
	/// house's property rows are shown every time.
	/// </summary>
	public void updateGuiHouse() {
		int weapon = weaponSelected-10;
		weaponName.GetComponent<TextScript>().changeText(GameStrings.getHouseName(weapon));
			radialGroupProperties.SetActive(true);
			weaponPrice.SetActive(false);
			for(int i = 0; i < GameData.numHouseProperties; i++) {
				string propertyText = GameStrings.getHouseProperty(weapon, i);
				if(propertyText == string.Empty) {
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(false);
					weaponProperties[i].SetActive(false);
				} else {
					weaponProperties[i].SetActive(true);
					radialGroupProperties.GetComponent<RadialGroup>().buttons[i].SetActive(true);
					weaponProperties[i].GetComponent<TextScript>().changeText(propertyText);
					weaponPropertyValues[i].GetComponent<TextScript>().changeText(GameData.getHouseProperty(weapon, i).ToString("0.##"));
					float numPrice = GameData.getHousePrice(weapon, i);
					if(numPrice >= 0) 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText(numPrice.ToString());
					else 
						weaponPropertyPrices[i].GetComponent<TextScript>().changeText("Max");
				}
			}
			if(propertySelected >= 0) {
				propertyDescription.SetActive(true);
				string property = GameStrings.getHouseDescription(weapon, propertySelected);
				if(!GameData.isMaxLevelHouseProperty(weapon, propertySelected)) {
					property += "\n"+GameStrings.getMenu(22) + GameData.nextLevelHouseProperty(weapon, propertySelected).ToString("0.##");
					buyUpgradeButton.GetComponent<BaseButton>().enable();
				} else {
					buyUpgradeButton.GetComponent<BaseButton>().disable();
				}
				propertyDescription.GetComponent<TextScript>().changeText(property);
			} else {
				propertyDescription.SetActive(false);
				buyUpgradeButton.GetComponent<BaseButton>().disable();
			}			
	}
	
	public void cleanProperties() {
		// Unselecting before hiding keeps a button from reappearing in the pressed sprite.
		radialGroupProperties.GetComponent<RadialGroup>().unselectAll();
		radialGroupProperties.SetActive(false);
		propertyDescription.SetActive(false);
	}
	
	public void selectWeapon(int n) {
		//cuidado con poner un 10 ahi
		weaponSelected = n;
		// Changing item clears the property choice and every property button, so an index from the
		// previous item doesn't carry over.
		propertySelected = -1;
		radialGroupProperties.GetComponent<RadialGroup>().unselectAll();
		updateGui();
	}
	
	public void selectProperty(int n) {
		// Choosing the selected property again clears it: with 2 selected, clicking 2 gives -1 and
		// clicking 1 gives 1.
		if(propertySelected == n) {
			propertySelected = -1;
		} else {
			propertySelected = n;
		}
		updateGui();
	}
	
	public void buyWeapon() {
		// Index 0 is never bought here. Indices 1 to 9 go through the weapon purchase, and 10 and
		// above both call buyTurret.
		if(weaponSelected >= 1){
			if(weaponSelected < 10) {
				if(GameData.canBuyWeapon(weaponSelected)) {
					GameData.buyWeapon(weaponSelected);
					updateGui();
				} else {
					makeNoBuyWindow();
				}
			} else {
				if(GameData.canBuyTurret()) {
					GameData.buyTurret();
					updateGui();
				} else {
					makeNoBuyWindow();
				}
			}
		}
	}
	
	public void buySelected() {
		// Needs a chosen property. Indices below 10 buy weapon upgrades and the rest buy house
		// upgrades at weaponSelected-10. A refused purchase opens makeNoBuyWindow instead of
		// changing data.
		if(propertySelected >= 0 && weaponSelected >= 0) {
			if(weaponSelected < 10) {
				if(GameData.canBuy(weaponSelected, propertySelected)) {
					GameData.buyProperty(weaponSelected, propertySelected);
					updateGui();
				} else {
					makeNoBuyWindow();
				}
			} else {
				if(GameData.canBuyHouse(weaponSelected-10,propertySelected)) {
					GameData.buyHouseProperty(weaponSelected-10,propertySelected);
					updateGui();
				} else {
					makeNoBuyWindow();
				}
			}

		}
	}
	
	public void makeNoBuyWindow() {
		windowOpen = true;
		// The popup is spawned collapsed to zero height, and its OpenWindow coroutine runs on this
		// object. Its text objects are found under its first child.
		GameObject newWindow = (GameObject) Instantiate(windowPrefab, new Vector3(0, 1, -1), Quaternion.identity);
		newWindow.transform.localScale = new Vector3(1, 0, 1);
		StartCoroutine(newWindow.GetComponent<Animation>().Play("OpenWindow", true));
		newWindow = newWindow.transform.GetChild(0).gameObject;
		GameObject textAux = newWindow.transform.Find("Header").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(0));
		textAux = newWindow.transform.Find("Description").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(1));
		textAux = newWindow.transform.Find("CloseText").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(16));
		textAux = newWindow.transform.Find("MarketText").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(17));
		// While this popup is open, every menu control except the money button is switched off;
		// closeWindow turns them back on.
		buyUpgradeButton.GetComponent<UpgradeButton>().isEnabled = false;
		buyWeaponButton.GetComponent<BuyWeaponButton>().isEnabled = false;
		goButton.GetComponent<GoToButton>().isEnabled = false;
		foreach(Transform t in radialGroupWeapons.transform) {
			t.gameObject.GetComponent<weaponButton>().isEnabled = false;
		}
		foreach(Transform t in radialGroupProperties.transform) {
			t.gameObject.GetComponent<PropertiesRadial>().isEnabled = false;
		}
	}
	
	public void makeGoMarketWindow() {
		// Same popup as makeNoBuyWindow with different header and description texts, and this one
		// also disables the money button.
		windowOpen = true;
		GameObject newWindow = (GameObject) Instantiate(windowPrefab, new Vector3(0, 1, -1), Quaternion.identity);
		newWindow.transform.localScale = new Vector3(1, 0, 1);
		StartCoroutine(newWindow.GetComponent<Animation>().Play("OpenWindow", true));
		newWindow = newWindow.transform.GetChild(0).gameObject;
		GameObject textAux = newWindow.transform.Find("Header").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(2));
		textAux = newWindow.transform.Find("Description").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(3));
		textAux = newWindow.transform.Find("CloseText").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(16));
		textAux = newWindow.transform.Find("MarketText").gameObject;
		textAux.GetComponent<TextScript>().changeText(GameStrings.getMenu(17));
		buyUpgradeButton.GetComponent<UpgradeButton>().isEnabled = false;
		buyWeaponButton.GetComponent<BuyWeaponButton>().isEnabled = false;
		goButton.GetComponent<GoToButton>().isEnabled = false;
		moneyButton.GetComponent<GoToMarketButton>().isEnabled = false;
		foreach(Transform t in radialGroupWeapons.transform) {
			t.gameObject.GetComponent<weaponButton>().isEnabled = false;
		}
		foreach(Transform t in radialGroupProperties.transform) {
			t.gameObject.GetComponent<PropertiesRadial>().isEnabled = false;
		}
	}
	
	/// <summary>
	/// Re-enables everything either popup disabled, including the money button; updateGui then
	/// disables Upgrade again where the selection has nothing to buy.
	/// </summary>
	public void closeWindow() {
		windowOpen = false;
		buyUpgradeButton.GetComponent<UpgradeButton>().isEnabled = true;
		buyWeaponButton.GetComponent<BuyWeaponButton>().isEnabled = true;
		goButton.GetComponent<GoToButton>().isEnabled = true;
		moneyButton.GetComponent<GoToMarketButton>().isEnabled = true;
		foreach(Transform t in radialGroupWeapons.transform) {
			t.gameObject.GetComponent<weaponButton>().isEnabled = true;
		}
		foreach(Transform t in radialGroupProperties.transform) {
			t.gameObject.GetComponent<PropertiesRadial>().isEnabled = true;
		}
		updateGui();
	}
	
	public void goToMarket() {
		// Leaving to Market goes through the parent's AnimatorScript, like the Escape exit in
		// Update.
		transform.parent.gameObject.GetComponent<AnimatorScript>().menuDisappear("Market", false);
	}
	
}
