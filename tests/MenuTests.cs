/*
 * Drives the main menu through simulated taps, drags and frames, and checks what the player would
 * see: camera x positions (0 for the menu, 20 for the garage, 40 for the shop), table texts,
 * money, inventory and sounds. Each test starts from Play.Menu or Play.Run. Host.played gathers
 * the sounds played, so tests clear it just before the tap they check. Some state outlives a
 * single scene, such as Preferences.shouldStartInGarage, the saved sound setting and the
 * PlayerPrefs.txt file, so a test sets that state itself rather than relying on what an earlier
 * test left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The main menu: shop, table rows, buying, garage, views, coins, sound, share and play.</summary>
public class MenuTests
{
	/// <summary>
	/// Cost cells of the visible page in scene order; the first is "owned" because the starting
	/// inventory already has item 0.
	/// </summary>
	static string[] ShopCosts() { return Play.Texts("CellCost"); }
	/// <summary>
	/// FindObjectsOfType skips objects that are not active in the hierarchy, so only rows of the
	/// table on show are returned.
	/// </summary>
	static TableItemInventory[] GarageRows() { return Object.FindObjectsOfType(typeof(TableItemInventory)).Cast<TableItemInventory>().ToArray(); }
	static string[] GarageNames() { return GarageRows().Select(r => r.textoNombre.text).ToArray(); }

	[Fact]
	public void ShopButtonOpensTheShopAndEachPageFillsTheTableFromTheCatalogue()
	{
		Play.Menu();
		Example.Tap("ShopButton");
		Assert.Equal(40f, Play.Obj("Main Camera").transform.position.x);
		Assert.True(Play.Obj("Preview Camera").activeSelf);
		Assert.Equal(new[] { "Taxi", "Dodge", "Van", "Mini Cooper", "Bus", "Tank" }, Play.Texts("CellName"));
		Assert.Equal(new[] { "owned", "$1500", "$2500", "$3500", "$5000", "$8000" }, ShopCosts());
		// The previewer scale differs per item (Taxi 1.0, Van 0.8, Gatling Gun 3.0), so the text
		// checks that both the prefab and its scale changed.
		Assert.Contains("previewer shows Taxi(Clone) at scale 1.0", Example.Show());

		Example.Tap("GunsButton");
		Assert.Equal(new[] { "Gatling Gun", "Fireball", "Flamethrower", "Plasma Gun", "Rail Gun", "Laser Ray" }, Play.Texts("CellName"));
		Assert.Equal(new[] { "owned", "$1000", "$2000", "$3000", "$4000", "$5000" }, ShopCosts());
		Assert.Contains("previewer shows GatlingGun(Clone) at scale 3.0", Example.Show());

		Example.Tap("GadgetsButton");
		Assert.Equal(new[] { "Explode", "Shield" }, Play.Texts("CellName"));
		Assert.Contains("previewer shows Explode(Clone)", Example.Show());
		// The preview count text shows how many of the selected gadget are held, none at the
		// start.
		Assert.Equal("x0", Play.Get<TextMesh>("PreviewText").text);
	}

	[Fact]
	public void TappingARowSelectsItAndDraggingScrollsTheTableWithInertiaWithinItsBounds()
	{
		Play.Menu();
		Example.Tap("ShopButton");
		Example.Tap("Van");
		Assert.Contains("previewer shows Van(Clone) at scale 0.8", Example.Show());
		TableItem[] rows = Object.FindObjectsOfType(typeof(TableItem)).Cast<TableItem>().ToArray();
		Assert.Equal("highlight", rows.Single(r => r.textoNombre.text == "Van").highlightPlane.renderer.material.name);
		Assert.Equal("transparent", rows.Single(r => r.textoNombre.text == "Taxi").highlightPlane.renderer.material.name);

		// A 600-unit drag lifts the table above its resting height of 3, and over the next 20
		// frames it keeps rising from inertia.
		Example.Drag("Taxi", 600);
		float released = Play.Obj("ShopTable").transform.position.y;
		Assert.True(released > 3);
		Example.Frames(20);
		Assert.True(Play.Obj("ShopTable").transform.position.y > released);
		// A 3000-unit drag the other way overshoots, and after 20 frames the table is held at the
		// bound of 3.
		Example.Drag("Taxi", -3000);
		Example.Frames(20);
		Assert.Equal(3f, Play.Obj("ShopTable").transform.position.y);
	}

	[Fact]
	public void BuyButtonBuysTheSelectedCarWhenTheMoneyCoversIt()
	{
		Play.Menu();
		Example.Tap("ShopButton");
		// Coins200 gives 2500, exactly the Van's price, so the purchase leaves 0.
		Example.Tap("Coins200");
		Example.Tap("Van");
		Host.played.Clear();
		Example.Tap("BuyButton");
		Assert.Equal("0", Play.Get<TextMesh>("Money").text);
		Assert.Equal("owned", ShopCosts()[2]);
		// The Van is index 2 in the vehicle catalogue, the third row.
		Assert.True(Play.Inventory.DoesOwnVehicle(2));
		Assert.Equal(new[] { "PurchaseSound: purchase" }, Host.played);
	}

	[Fact]
	public void AnOwnedItemIsNotSoldTwiceShortMoneyChangesNothingAndGadgetsSellAgainAndAgain()
	{
		Play.Menu();
		Example.Tap("ShopButton");
		Play.Inventory.AddMoney(1000);
		Example.Tap("Taxi");
		Host.played.Clear();
		Example.Tap("BuyButton");
		// The Taxi is already owned, so buying it plays no sound and keeps the 1000.
		Assert.Empty(Host.played);
		Assert.Equal(1000, Play.Inventory.GetMoney());

		Example.Tap("Dodge");
		Host.played.Clear();
		Example.Tap("BuyButton");
		// The Dodge costs 1500, more than the 1000 held, so only the refusal sound plays and
		// nothing changes.
		Assert.Equal(new[] { "NotEnoughMoneySound: not enough money" }, Host.played);
		Assert.Equal(1000, Play.Inventory.GetMoney());
		Assert.False(Play.Inventory.DoesOwnVehicle(1));

		Example.Tap("GunsButton");
		Example.Tap("Fireball");
		Example.Tap("BuyButton");
		// The Fireball costs exactly 1000, which leaves 0 before the next AddMoney.
		Assert.True(Play.Inventory.DoesOwnWeapon(1));
		Assert.Equal("owned", ShopCosts()[1]);

		Play.Inventory.AddMoney(500);
		Example.Tap("GadgetsButton");
		Example.Tap("Shield");
		Example.Tap("BuyButton");
		Example.Tap("BuyButton");
		Assert.Equal(2, Play.Inventory.GetGadgetCount((int)Gadgets.SHIELD));
		Assert.Equal("x2", Play.Get<TextMesh>("PreviewText").text);
		// Two Shields out of 500 leave 100, so each costs 200; a third tap fails because 100 is
		// less than 200.
		Assert.Equal("100", Play.Get<TextMesh>("Money").text);
		Host.played.Clear();
		Example.Tap("BuyButton");
		Assert.Equal(new[] { "NotEnoughMoneySound: not enough money" }, Host.played);
		Assert.Equal(2, Play.Inventory.GetGadgetCount((int)Gadgets.SHIELD));
	}

	[Fact]
	public void GarageButtonOfThePauseMenuEndsInTheGarageWhereOwnedItemsBecomeCurrent()
	{
		// The run owns vehicle 2, gun 2 and two Explode gadgets besides the starting items, which
		// is why the garage lists two vehicles, two guns and the counts x2 and x0.
		Play.Run(vehicle: 2, gun: 2, explode: 2);
		Example.Tap("PauseButton");
		Example.Tap("Garage");
		// Frames let the scene load finish before checking; the garage start flag is cleared once
		// used.
		Example.Frames(3);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.False(Preferences.shouldStartInGarage);
		Assert.Equal(20f, Play.Obj("Main Camera").transform.position.x);
		Assert.Equal(new[] { "Taxi", "Van" }, GarageNames());
		Assert.Contains("previewer shows Van(Clone) with LanzaLlamas(Clone)", Example.Show());

		Example.Tap("Taxi");
		Assert.Equal(0, Play.Inventory.GetCurrentVehicle());
		Assert.Contains("previewer shows Taxi(Clone) with LanzaLlamas(Clone)", Example.Show());

		Example.Tap("GarageGunsButton");
		Assert.Equal(new[] { "Gatling Gun", "Flamethrower" }, GarageNames());
		Example.Tap("Gatling Gun");
		Assert.Equal("GatlingGun", Play.Inventory.GetCurrentWeaponData()["prefabName"]);
		Assert.Contains("previewer shows Taxi(Clone) with GatlingGun(Clone)", Example.Show());

		Example.Tap("GarageGadgetButton");
		Assert.Equal(new[] { "x2", "x0" }, GarageRows().Select(r => r.textoCount.text));
	}

	[Fact]
	public void BackButtonClosesShopAndGarageAndZombieShopGoesFromGarageToShop()
	{
		// With the flag set, the menu opens on the garage at x 20 rather than the main view at 0.
		Preferences.shouldStartInGarage = true;
		Play.Menu();
		Assert.Equal(20f, Play.Obj("Main Camera").transform.position.x);
		Example.Tap("ButtonZombieShop");
		Assert.Equal(40f, Play.Obj("Main Camera").transform.position.x);
		Assert.True(Play.Obj("Table Camera").activeSelf);
		Example.Tap("BackButton");
		Assert.Equal(0f, Play.Obj("Main Camera").transform.position.x);
		Assert.Equal(0f, Play.Obj("Filter Camera").transform.position.x);
		Assert.False(Play.Obj("Preview Camera").activeSelf);
		Assert.False(Play.Obj("Table Camera").activeSelf);
	}

	[Fact]
	public void CoinRowsBuyOrSpendCoinsAndEveryFiftyFirstTapOnTheLogoPays()
	{
		Play.Menu();
		Host.Load("MainMenuScene");
		Example.Tap("ShopButton");
		Example.Tap("Coins100");
		// Coins100 gives 1000 from 0; Coins200 and Coins300 add 2500 and 6000, totalling 9500.
		Assert.Equal("1000", Play.Get<TextMesh>("Money").text);
		Example.Tap("Coins200");
		Example.Tap("Coins300");
		Assert.Equal("9500", Play.Get<TextMesh>("Money").text);

		Example.Tap("SpendCoins");
		// SpendCoins takes 500 (9500 to 9000), but with 100 left it takes nothing.
		Assert.Equal(9000, Play.Inventory.GetMoney());
		Play.Inventory.DiscountMoney(8900);
		Example.Tap("SpendCoins");
		Assert.Equal(100, Play.Inventory.GetMoney());

		Example.Tap("BackButton");
		// Fifty taps on the logo pay nothing; the 51st adds 10000, from 100 to 10100.
		for (int i = 0; i < 50; i++) Example.Tap("Logo");
		Assert.Equal(100, Play.Inventory.GetMoney());
		Example.Tap("Logo");
		Assert.Equal(10100, Play.Inventory.GetMoney());
	}

	[Fact]
	public void SoundToggleMutesRecoloursAndIsKeptForTheNextStart()
	{
		Play.Menu();
		Example.Tap("SoundToggle");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1f, Play.Obj("SoundOff").renderer.material.color.g);
		Assert.NotEqual(1f, Play.Obj("SoundOn").renderer.material.color.g);
		Host.Load("MainMenuScene");
		// Volume is forced back to 1 so the next frame shows that the saved muted setting is read
		// and applied again on start.
		AudioListener.volume = 1;
		Example.Frames(1);
		Assert.Equal(0f, AudioListener.volume);
		Example.Tap("SoundToggle");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1f, Play.Obj("SoundOn").renderer.material.color.g);
	}

	[Fact]
	public void FacebookIconSignsInSharesAndOnFailureOpensTheFeedDialog()
	{
		Play.Menu();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Example.Tap("FacebookIcon"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OauthWebView: open Facebook https://m.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http://www.zombiegame.example/"
			+ "&picture=http://images.zombiegame.example/newsite/images/logo.png&name=Zombie%20Runner&caption=App%20Store"
			+ "&description=Try%20Zombie%20Runner%20now&redirect_uri=http://www.zombiegame.example/", output.ToString());
	}

	[Fact]
	public void TakeARideSavesAndLoadsTheRunThroughItsLoadingScreenAndBack()
	{
		// The file is deleted first so its existence afterwards shows the tap itself saved the
		// preferences.
		File.Delete("PlayerPrefs.txt");
		Play.Menu();
		Example.Tap("TakeARide");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.True(File.Exists("PlayerPrefs.txt"));
		// One frame on, the loading scene has moved on to the game scene, and the menu loading
		// scene likewise leads back to the menu.
		Example.Frames(1);
		Assert.Equal("MainScene_Last", Application.loadedLevelName);
		Host.Load("MMLoadingScene");
		Example.Frames(1);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}
}
