/*
 * Starts the game from a GameState and the splash script and runs frames until the Menu scene is
 * active. It then checks four things: the scenes loaded in order, the gun list matches the fake
 * server's weapon response entry by entry, the cached profile is in place, and the engine logged
 * no exceptions.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void LaunchLoadsTheWeaponsAndTheProfileAndReachesTheMenu()
	{
		var scenes = new List<string>();
		// Scene names are recorded as they load. When EnvironmentLoader1 loads, the test itself
		// adds a SwitchScreenScript with its loading TextMesh set on a new object, and the test
		// then expects Menu to follow.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			scenes.Add(scene.name);
			if (scene.name == "EnvironmentLoader1")
			{
				var loader = new GameObject("Loader");
				loader.AddComponent<SwitchScreenScript>().loading = loader.AddComponent<TextMesh>();
			}
		};
		Make<GameState>();
		Make<Sniper3DSplashScript>();

		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 5f));
		Assert.Equal(new[] { "EnvironmentLoader1", "Menu" }, scenes);

		JArray weapons = (JArray)JObject.Parse(FakeServer.WeaponResponse)["weaponList"]["weapons"];
		List<GunData> guns = LoadGunData.Instance.GunDataList;
		Assert.Equal(weapons.Count, guns.Count);
		for (int i = 0; i < guns.Count; i++)
		{
			Assert.Equal((int)weapons[i]["id"], guns[i].id);
			Assert.Equal((string)weapons[i]["name"], guns[i].name);
			// Both sides are compared as doubles, so an integer price and a JSON number with the
			// same value count as equal.
			Assert.Equal((double)weapons[i]["buyingAmount"], (double)guns[i].price);
		}
		// The profile is loaded before any request is built.
		Assert.Equal("Guest_38291", Constants.CachedServerData_GangBO.name);
		Assert.NotNull(RequestBuilder.GetRefillPurchaseRequestObject(ServerConstants.REFILL_TYPE_ENERGY));
		Assert.Empty(EngineHost.Exceptions);
	}
}
