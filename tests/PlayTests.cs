// One test for each thing a player can do, through the example's scene and the engine stand-in's
// loop, then the rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PlayTests {

	/// <summary>
	/// Only public static fields of GoldHandler are captured. The snapshot is taken when the class
	/// is first touched, which is before the first test's constructor runs, so it holds the
	/// scripts' starting values.
	/// </summary>
	static readonly FieldInfo[] statics = typeof (GoldHandler).GetFields (BindingFlags.Public | BindingFlags.Static);
	static readonly object[] defaults = statics.Select (f => f.GetValue (null)).ToArray ();

	// Each test starts from the scripts' defaults and a fresh scene.
	public PlayTests () {
		// Every field is written back from the snapshot by index. A value a test changed, such as
		// RateSphere in SpeedUpgradesStopAtTheirFloors, would otherwise leak into the next test.
		for (int i = 0; i < statics.Length; i++) {
			statics[i].SetValue (null, defaults[i]);
		}
		Host.Build ();
	}

	/// <summary>
	/// Setting the balance alone is not enough. The short wait runs the scene so that buttons and
	/// texts that read CurrentGold can catch up before a test asserts on them.
	/// </summary>
	static void Give (double gold) {
		GoldHandler.CurrentGold = gold;
		Host.Command ("wait 0.1");
	}

	static T[] All<T> () {
		return UnityEngine.Object.FindObjectsOfType<T> ();
	}

	static T Handler<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// The lookup runs on every access, so after Host.Build it finds the Upgrades object of the
	/// current scene.
	/// </summary>
	static Upgrades upgrades { get { return Handler<Upgrades> ("Upgrades"); } }

	[Fact]
	public void ClickingTheCubeMinesIt () {
		// One click with the defaults adds ClickGold, which is 1. It also makes exactly one "+1"
		// popup under the canvas, within 21 of x = 400.
		Host.Command ("click");
		Assert.Equal (1, GoldHandler.CurrentGold);
		Assert.Equal (1, GoldHandler.ClickGold);
		GoldGetText popup = Assert.Single (All<GoldGetText> ());
		Assert.Equal ("+1", popup.GetComponent<Text> ().text);
		Assert.Equal (Host.canvas.transform, popup.transform.parent);
		Assert.InRange (popup.transform.position.x, 379, 421);

		GameObject light = Host.cube.GetComponent<Mine> ().ClickLight;
		// The cube's light is on only while the button is held down.
		EngineLoop.MouseDown (new Vector3 (400, 300, 0));
		Assert.True (light.activeSelf);
		EngineLoop.MouseUp (new Vector3 (400, 300, 0));
		Assert.False (light.activeSelf);

		// A click at another point still adds one more, which brings the balance to 2.
		Host.Command ("click 20 20");
		Assert.Equal (2, GoldHandler.CurrentGold);
	}

	[Fact]
	public void BalanceAndIncomeAreShown () {
		// The Extractor costs 100, so 1234567 becomes 1234467. The UI text groups thousands, while
		// the GUI label prints the raw number.
		Give (1234567);
		Host.Command ("press Extractor");
		Host.Command ("wait 0.1");
		GoldHandler gold = Handler<GoldHandler> ("GoldHandler");
		Assert.Equal ("1,234,467", gold.tG.text);
		Assert.Equal ("per second: 10", gold.tGPM.text);
		Assert.Contains ("GOLD: 1234467", GUI.labels);
		Assert.True (Host.cube.transform.forward != Vector3.forward);

		// The font shrinks as the balance grows: 100 at 2e11 and 80 at 2e14.
		Give (2e11);
		Assert.Equal (100, gold.tG.fontSize);
		Give (2e14);
		Assert.Equal (80, gold.tG.fontSize);
	}

	[Fact]
	public void BuyingASphere () {
		// 11 - 10 leaves 1, so a Sphere costs 10 and the next one is priced at 14.
		Give (11);
		Host.Command ("press Sphere");
		Assert.Equal (1, GoldHandler.CurrentGold, 3);
		Assert.Equal ("14", Handler<GoblinHandler> ("Sphere").BTNText_Price.text);
		Assert.EndsWith ("[ Owned: 1 ]", Handler<GoblinHandler> ("Sphere").BTNText_Info.text);
		Transform sphere = Assert.Single (All<ActorGoblin> ()).transform;
		Vector3 start = sphere.position;
		// The sphere starts 3.8 from the origin and keeps that distance while it moves.
		Assert.Equal (3.8f, start.magnitude, 3);
		Host.Command ("wait 1");
		Assert.Equal (3.8f, sphere.position.magnitude, 3);
		Assert.True (sphere.position != start);
	}

	[Fact]
	public void SpheresMine () {
		// 10.5 - 10 leaves 0.5. One Sphere has added 1 by 1.5 s and 2 more by 3.5 s, which gives
		// 1.5 and then 3.5.
		Give (10.5);
		Host.Command ("press Sphere");
		Host.Command ("wait 1.5");
		Assert.Equal (1.5, GoldHandler.CurrentGold, 3);
		Host.Command ("wait 2");
		Assert.Equal (3.5, GoldHandler.CurrentGold, 3);
		// The first shot's hit effect is gone after 2 s.
		Assert.Equal (2, All<ParticleSystem> ().Count (p => p.gameObject.name == "LazerHitEffect(Clone)"));
	}

	[Fact]
	public void BuyingAnExtractor () {
		// 101 - 100 leaves 1, and the next Extractor costs 160.
		Give (101);
		Host.Command ("press Extractor");
		Assert.Equal (1, GoldHandler.CurrentGold, 3);
		Assert.Equal ("160", Handler<PolygonHandler> ("Extractor").BTNText_Price.text);
		Transform extractor = Assert.Single (All<ActorPolygon> ()).transform;
		Assert.Equal (Host.cube.transform, extractor.parent);
		Vector3 local = extractor.localPosition;
		// The largest absolute local coordinate is 1.5.
		Assert.Equal (1.5f, new[] { local.x, local.y, local.z }.Max (Math.Abs), 3);
		Vector3 world = extractor.position;
		// The Extractor is a child of the cube, so its world position changes while its local
		// position stays put.
		Host.Command ("wait 1");
		Assert.True (extractor.position != world);
		Assert.True (extractor.localPosition == local);
	}

	[Fact]
	public void ExtractorsMine () {
		// One Extractor has added 40 to the remaining 1 by 4.5 s.
		Give (101);
		Host.Command ("press Extractor");
		Host.Command ("wait 4.5");
		Assert.Equal (41, GoldHandler.CurrentGold, 3);
	}

	[Fact]
	public void BuyingAShip () {
		// 5001 - 5000 leaves 1, and the next Ship costs 10,000.
		Give (5001);
		Host.Command ("press Ship");
		Assert.Equal (1, GoldHandler.CurrentGold, 3);
		Assert.Equal ("10,000", Handler<ShipHandler> ("Ship").BTNText_Price.text);
		Transform ship = Assert.Single (All<ActorShip> ()).transform;
		Vector3 start = ship.position;
		Assert.InRange (start.magnitude, 4.999f, 5.101f);
		Host.Command ("wait 1");
		Assert.True (ship.position != start);
	}

	[Fact]
	public void ShipMissilesStrikeTheCube () {
		Give (5001);
		Host.Command ("press Ship");
		// At 5.3 s one missile is in flight and no gold has come in yet. A second later it is gone
		// and 250 has been added.
		Host.Command ("wait 5.3");
		Assert.Single (All<ActorMissile> ());
		Assert.Equal (1, GoldHandler.CurrentGold, 3);
		Host.Command ("wait 1");
		Assert.Empty (All<ActorMissile> ());
		Assert.Equal (251, GoldHandler.CurrentGold, 3);
	}

	[Fact]
	public void BuyingAnHSphere () {
		// An H-Sphere also costs 10, the next one costs 30, and it is placed 7.5 from the origin.
		Give (11);
		Host.Command ("press H-Sphere");
		Assert.Equal (1, GoldHandler.CurrentGold, 3);
		Assert.Equal ("30", Handler<HyperCubeHandler> ("H-Sphere").BTNText_Price.text);
		Assert.Equal (7.5f, Assert.Single (All<ActorHyperCube> ()).transform.position.magnitude, 3);
	}

	[Fact]
	public void HSphereLaser () {
		// Nothing is earned in the first 5 s, though the inner cube moves. By 26 s, 10000 has been
		// added to the 0.5 left over.
		Give (10.5);
		Host.Command ("press H-Sphere");
		Transform cube = Assert.Single (All<ActorHyperCube> ()).cubes[0];
		Vector3 before = cube.localPosition;
		Host.Command ("wait 5");
		Assert.True (cube.localPosition != before);
		Assert.Equal (0.5, GoldHandler.CurrentGold, 3);
		Host.Command ("wait 21");
		Assert.Equal (10000.5, GoldHandler.CurrentGold, 3);
	}

	[Fact]
	public void GatherUpgrades () {
		// Each gather upgrade is bought once. Their prices add up to 9100, and P00 rises from 100
		// to 110.
		Give (1e6);
		foreach (string b in new[] { "btn00", "btn01", "btn02", "btn03", "btn04" }) {
			Host.Command ("press " + b);
		}
		Assert.Equal (new[] { 2, 2, 40, 500, 20000 }, new[] { GoldHandler.CubesPerClick, GoldHandler.CubesPerSphere, GoldHandler.CubesPerPolygon, GoldHandler.CubesPerMissile, GoldHandler.CubesPerHyperCube });
		Assert.Equal (new[] { "110", "1,500", "3,000", "7,500", "15,000" }, new[] { upgrades.P00.text, upgrades.P01.text, upgrades.P02.text, upgrades.P03.text, upgrades.P04.text });
		Assert.Equal (1e6 - 9100, GoldHandler.CurrentGold, 3);
	}

	[Fact]
	public void SpeedUpgrades () {
		// Each speed upgrade lowers its rate once, for example RateSphere from 1 to 0.9.
		Give (1e6);
		foreach (string b in new[] { "btn11", "btn12", "btn13", "btn14" }) {
			Host.Command ("press " + b);
		}
		Assert.Equal (new[] { 0.9f, 1.8f, 4.5f, 22.5f }, new[] { GoldHandler.RateSphere, GoldHandler.RatePolygon, GoldHandler.RateMissile, GoldHandler.RateHyperCube });
		Assert.Equal (new[] { "20,000", "40,000", "200,000", "400,000" }, new[] { upgrades.P11.text, upgrades.P12.text, upgrades.P13.text, upgrades.P14.text });
		// After the wait, the info texts show the new rates with two decimals.
		Host.Command ("wait 1");
		Assert.Contains ("every 0.90 second", Handler<GoblinHandler> ("Sphere").BTNText_Info.text);
		Assert.Contains ("every 1.80 second", Handler<PolygonHandler> ("Extractor").BTNText_Info.text);
		Assert.Contains ("every 4.50 second", Handler<ShipHandler> ("Ship").BTNText_Info.text);
		Assert.Contains ("every 22.50 second", Handler<HyperCubeHandler> ("H-Sphere").BTNText_Info.text);
	}

	[Fact]
	public void EditorShortcutMultipliesTheBalance () {
		// In the editor, key 0 multiplies the balance by 1000, so 2 becomes 2000.
		Give (2);
		Host.Command ("key 0");
		Assert.Equal (2000, GoldHandler.CurrentGold);
		// Outside the editor the key does nothing.
		Application.isEditor = false;
		Host.Command ("key 0");
		Assert.Equal (2000, GoldHandler.CurrentGold);
	}

	[Fact]
	public void PayAndChargeCalls () {
		// IncreaseGold and GetGoldActor both add to CurrentGold and GeneratedGold. GetGoldActor(3)
		// also emits 3 particles on p2.
		GoldHandler.IncreaseGold (5);
		Host.cube.GetComponent<Mine> ().GetGoldActor (3);
		Assert.Equal (8, GoldHandler.CurrentGold);
		Assert.Equal (8, GoldHandler.GeneratedGold);
		Assert.Equal (3, Host.cube.GetComponent<Mine> ().p2.emitted);
		// A charge larger than the balance returns false and takes nothing. A charge equal to the
		// balance succeeds and leaves 0. GeneratedGold is not reduced by spending.
		Assert.False (GoldHandler.DecreaseGold (9));
		Assert.Equal (8, GoldHandler.CurrentGold);
		Assert.True (GoldHandler.DecreaseGold (8));
		Assert.Equal (0, GoldHandler.CurrentGold);
		Assert.Equal (8, GoldHandler.GeneratedGold);

		Host.Command ("click");
		GoldGetText popup = All<GoldGetText> ()[0];
		// TurnOn formats its amount with grouping and without the leading plus.
		popup.TurnOn (1234);
		Assert.Equal ("1,234", popup.GetComponent<Text> ().text);
	}

	[Fact]
	public void PurchasesAndUpgradesAreRefusedWhileShort () {
		// With 5 gold, every purchase and upgrade call leaves the counts, the prices, the rates
		// and the balance unchanged.
		Give (5);
		Handler<GoblinHandler> ("Sphere").TryHiring ();
		Handler<PolygonHandler> ("Extractor").TryHiring ();
		Handler<ShipHandler> ("Ship").TryHiring ();
		Handler<HyperCubeHandler> ("H-Sphere").TryHiring ();
		upgrades.TryUpGather0 ();
		upgrades.TryUpSpeed1 ();
		Host.Command ("wait 0.1");
		Assert.Equal (5, GoldHandler.CurrentGold);
		Assert.Equal (0, GoldHandler.GoblinCount + GoldHandler.PolygonCount + GoldHandler.ShipCount + GoldHandler.HyperCubeCount);
		Assert.Empty (All<ActorGoblin> ());
		Assert.Equal (10, Handler<GoblinHandler> ("Sphere").Cost);
		Assert.Equal (1, GoldHandler.CubesPerClick);
		Assert.Equal (1, GoldHandler.RateSphere);
		Assert.Equal ("100", upgrades.P00.text);
	}

	[Fact]
	public void ButtonsAreOffAtOrUnderTheirPrice () {
		// A button turns on only when the balance is strictly above its price. At exactly 10 the
		// Sphere and H-Sphere buttons stay off, and at 10.01 they turn on.
		Give (10);
		Assert.False (Host.buttons["Sphere"].interactable);
		Assert.False (Host.buttons["H-Sphere"].interactable);
		// The click on a button that is off is ignored.
		Host.Command ("press Sphere");
		Assert.Equal (0, GoldHandler.GoblinCount);
		Give (10.01);
		Assert.True (Host.buttons["Sphere"].interactable);
		Assert.True (Host.buttons["H-Sphere"].interactable);

		// The same rule holds for btn00 at 100 against 100.01.
		Give (100);
		Assert.False (Host.buttons["btn00"].interactable);
		Give (100.01);
		Assert.True (Host.buttons["btn00"].interactable);
	}

	[Fact]
	public void SpeedUpgradesStopAtTheirFloors () {
		// Each rate is set just above its floor. One purchase then clamps them to 0.1, 0.5, 1 and
		// 2 instead of letting them go lower.
		GoldHandler.RateSphere = 0.105f;
		GoldHandler.RatePolygon = 0.52f;
		GoldHandler.RateMissile = 1.05f;
		GoldHandler.RateHyperCube = 2.1f;
		Give (1e7);
		foreach (string b in new[] { "btn11", "btn12", "btn13", "btn14" }) {
			Host.Command ("press " + b);
		}
		Assert.Equal (new[] { 0.1f, 0.5f, 1f, 2f }, new[] { GoldHandler.RateSphere, GoldHandler.RatePolygon, GoldHandler.RateMissile, GoldHandler.RateHyperCube });
	}

	[Fact]
	public void PopupRisesFadesAndGoes () {
		// The popup rises and is partly faded after 0.5 s, and it has been removed by 1.1 s.
		Host.Command ("click");
		Text popup = All<GoldGetText> ()[0].GetComponent<Text> ();
		float y = popup.transform.position.y;
		Host.Command ("wait 0.5");
		Assert.True (popup.transform.position.y > y);
		Assert.InRange (popup.color.a, 0.01f, 0.99f);
		Host.Command ("wait 0.6");
		Assert.Empty (All<GoldGetText> ());
	}
}
