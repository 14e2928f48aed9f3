/*
 * Each test builds a scene with Program.Begin, feeds it input lines through Program.Step just as
 * Main would, and checks the console text the stub engine prints ("scene N", "sound: clip", script
 * messages) or the state of objects looked up by name. Begin destroys every earlier object, but
 * PlayerPrefs, GameManager.TwoPlayerMode and the seeded Random are static and carry over between
 * tests, so any key a test depends on must be set before its Run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Juegan las escenas del ejemplo como las lineas de la entrada
public class GameTests {
	/// <summary>
	/// Run replaces the writer while Go keeps appending, so Go returns all output since the last
	/// Run, not just the new lines.
	/// </summary>
	static StringWriter output;

	static string Run(int scene, params string[] lines) {
		output = new StringWriter();
		Console.SetOut(output);
		Program.Begin(scene);
		return Go(lines);
	}

	static string Go(params string[] lines) {
		foreach (var line in lines) Program.Step(line);
		return output.ToString();
	}

	// Espera a que empiece la partida y aletea cada 15 frames
	static string[] Rhythm(string key, int flaps) => new[] { "61" }.Concat(Enumerable.Range(0, flaps).SelectMany(i => new[] { key, "14" })).ToArray();

	/// <summary>
	/// Find gives null for a missing or inactive object, so these helpers then throw instead of
	/// failing an assertion.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static string Face(string name) => Get<SpriteRenderer>(name).sprite.name;
	static string Faces() => Face("jugador1") + " " + Face("jugador2");
	static string Texts() => string.Join("|", new[] { "texto1", "texto2", "texto3", "texto4" }.Select(n => Get<Text>(n).text));

	static void Points(bool two, int p1, int p2 = 0) {
		GameManager.TwoPlayerMode = two;
		PlayerPrefs.SetInt("pointsP1", p1);
		PlayerPrefs.SetInt("pointsP2", p2);
	}

	[Fact]
	public void SplashLoadsModeSelectAfterASecondAndKeepsTheMusic() {
		Assert.DoesNotContain("scene 1", Run(0, "30"));
		Assert.Contains("scene 1", Go("1"));
		Assert.NotNull(GameObject.Find("musica"));
	}

	[Fact]
	public void ContinueScreenWaitsThenLoadsOrQuitsOnTheExitCollider() {
		Points(false, 1);
		Assert.DoesNotContain("scene 1", Run(5, "Space", "touch:100,100"));
		Assert.Contains("sound: select\nscene 1", Go("15", "Space"));
		Assert.EndsWith("SALGO\n", Run(5, "16", "touch:730,60"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ModeSelectWaitsThenPicksByKeyOrScreenHalf() {
		// Input on the first frame is ignored; after 15 frames Alpha2 or a touch at x 700 on the
		// 800-pixel-wide screen picks scene 4, and a touch at x 100 in the left half picks scene
		// 2.
		Assert.DoesNotContain("scene 2", Run(1, "Alpha1"));
		Assert.Contains("sound: select\nscene 4", Go("15", "Alpha2"));
		Assert.Contains("scene 2", Run(1, "15", "touch:100,300"));
		Assert.Contains("scene 4", Run(1, "15", "touch:700,300"));
	}

	[Fact]
	public void CharacterSelectStoresTheCharacterThatTheGameShows() {
		Assert.Contains("scene 3", Run(2, "15", "Alpha2", "1"));
		Assert.Equal("gato", Face("jugador1"));
		Run(2, "15", "touch:100,300");
		Assert.Equal(1, PlayerPrefs.GetInt("charId"));
	}

	[Fact]
	public void ExitButtonQuits() {
		Assert.Contains("SALGO", Run(1, "exit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelPlacesThePipeSetsAndOneTextureOnEveryBackground() {
		GameManager.TwoPlayerMode = true;
		Run(3, "1");
		var map = Get<MapManager>("mapa");
		var sets = Engine.objects.Where(o => o.name.StartsWith("tuberias")).Select(o => o.transform.position).ToList();
		// One more than maxSets, because the set the scene builds also has a name starting with
		// tuberias.
		Assert.Equal(map.maxSets + 1, sets.Count);
		for (int i = 1; i < sets.Count; i++) {
			Assert.Equal(sets[0].x + i * map.xSpace, sets[i].x, 3);
			Assert.InRange(sets[i].y, map.yMargins.x, map.yMargins.y);
			Assert.InRange(Math.Abs(sets[i].y - sets[i - 1].y), 0, map.maxYOffset + 1e-4);
		}
		Assert.Single(new[] { "cielo", "montes" }.Select(n => Get<Renderer>(n).material.mainTexture).Distinct());
		// TwoPlayerMode was set true before loading scene 3, and the test expects the scene to
		// reset it.
		Assert.False(GameManager.TwoPlayerMode);
	}

	[Fact]
	public void PlayersStartAfterTwoSecondsAndFlapWithTheirOwnInput() {
		PlayerPrefs.SetInt("charId", 1);
		Run(3, "60", "Space");
		Assert.Equal(0, Get<Transform>("jugador1").position.x);
		Assert.Contains("sound: jump", Go("1", "Space"));
		Assert.Equal("pajaro_aleteo", Face("jugador1"));
		Assert.True(Get<Transform>("jugador1").position.x > 0 && Get<Transform>("jugador1").eulerAngles.z < 0);
		Go("9");
		Assert.Equal("pajaro", Face("jugador1"));

		// In scene 4, Z or a left-half touch flaps player one and M or a right-half touch flaps
		// player two; ten frames after each flap the face sprites show who flapped last.
		Run(4, "61", "Z");
		Assert.Equal("pajaro_aleteo gato", Faces());
		Go("10", "M");
		Assert.Equal("pajaro gato_aleteo", Faces());
		Go("10", "touch:100,300");
		Assert.Equal("pajaro_aleteo gato", Faces());
		Go("10", "touch:700,300");
		Assert.Equal("pajaro gato_aleteo", Faces());
	}

	[Fact]
	public void LeavingAMarkerScoresAndSpeedsUpPlayerAndBackgrounds() {
		// Rhythm("Space", 8) expands to 61 idle frames, then eight rounds of one Space frame plus
		// 14 idle frames, one flap every 15 frames.
		Run(3, Rhythm("Space", 8));
		var player = Get<Player>("jugador1");
		var background = Get<Renderer>("cielo").material;
		Assert.True(player.points >= 2);
		Assert.Equal(player.points.ToString("00"), Get<Text>("puntos_jugador1").text);
		// Speed starts at 3 and rises 0.5 per point, and the background offset moves by (0.5 + 0.5
		// × points) / 30 per frame, so with 2 points one frame shifts it by -0.05.
		Assert.Equal(3 + 0.5f * player.points, player.forWardSpeed);
		float offset = background.mainTextureOffset.x;
		Go("1");
		Assert.Equal(-(0.5 + 0.5 * player.points) / 30, background.mainTextureOffset.x - offset, 4);
	}

	[Fact]
	public void DeathStoresThePointsAndEndsOnceEveryPlayerDied() {
		PlayerPrefs.SetInt("pointsP1", 9);
		Run(3, "1");
		Get<Player>("jugador1").heightMargins = new Vector2(-100, 100);
		// The stale pointsP1 of 9 must be overwritten with 0 when the player that never flaps
		// dies.
		Assert.Contains("sound: die\n MUERTO MATAU \nscene 5", Go("150"));
		Assert.Equal(0, PlayerPrefs.GetInt("pointsP1"));

		// Only player two flaps, so player one's death prints its message without ending the game;
		// scene 5 comes once player two has died as well.
		Assert.DoesNotContain("scene 5", Run(4, Rhythm("M", 8)));
		Assert.Contains(" MUERTO MATAU ", output.ToString());
		var player2 = Get<Player>("jugador2");
		Assert.Contains("scene 5", Go("100"));
		Assert.Equal(player2.points, PlayerPrefs.GetInt("pointsP2"));
	}

	[Fact]
	public void CameraKeepsItsOffsetOrLogsWithoutTarget() {
		Run(3, Rhythm("Space", 3));
		Assert.Equal(3, Get<Transform>("camara").position.x - Get<Transform>("jugador1").position.x, 3);
		Run(3);
		Get<CameraFollow>("camara").objToFollow = null;
		Assert.Contains("ERROR OBJETO NO ASIGNADO A CAMARA", Go("1"));
	}

	[Fact]
	public void BackgroundsScrollOnceTheGameStarts() {
		Run(3, "61");
		var background = Get<Renderer>("montes").material;
		Assert.Equal(0, background.mainTextureOffset.x);
		Go("3");
		// Three frames at zero points give 3 × -0.5 / 30 = -0.05.
		Assert.Equal(-0.05, background.mainTextureOffset.x, 4);
	}

	[Fact]
	public void FinalScreenShowsPointsRecordsTotalOrThePrize() {
		PlayerPrefs.SetInt("maxPoints", 0);
		PlayerPrefs.SetInt("pointsTotal", 0);
		Points(false, 7);
		Run(5, "31");
		// pointsTotal accumulates across runs: 7, then 7 + 3 = 10, then 10 + 5 + 4 = 19, while the
		// record stays 7 after the 3-point run.
		Assert.Equal("Has hecho 7 puntos |NUEVO RECORD!|Necesitas 40 para ver el premio|7 / 2016", Texts());
		Assert.Null(GameObject.Find("jarron"));
		Assert.NotNull(GameObject.Find("cuadro(Clone)"));
		Points(false, 3);
		Run(5, "1");
		Assert.EndsWith("El record es de 7|Necesitas 40 para ver el premio|10 / 2016", Texts());

		PlayerPrefs.SetInt("maxPointsP1", 2);
		PlayerPrefs.SetInt("maxPointsP2", 2);
		Points(true, 5, 4);
		Run(5, "1");
		Assert.Equal("Habeis hecho 9 puntos |NUEVO RECORD!|Haced 80 entre los dos para ver el premio|19 / 2016", Texts());

		Points(false, 41);
		Run(5, "40");
		// At 41 points, at least the 40 the texts ask for, all four texts are empty, the jarron
		// shows and no picture copy appears.
		Assert.Equal("|||", Texts());
		Assert.NotNull(GameObject.Find("jarron"));
		Assert.Null(GameObject.Find("cuadro(Clone)"));
	}

	[Fact]
	public void PicturesFallFromTheTopAndGoBelowMinusTen() {
		Points(false, 1);
		Run(5, "32");
		var picture = GameObject.Find("cuadro(Clone)");
		Assert.InRange(picture.transform.position.y, 6.9, 7);
		Assert.InRange(picture.transform.position.x, -1.8, 13.7);
		Assert.NotNull(Get<SpriteRenderer>("pintura").sprite);
		Go("700");
		// After 700 more frames the copy has been destroyed, so it converts to false.
		Assert.False(picture);
	}

	[Fact]
	public void JarronPulsesAndPipesPickOneOfTheirSprites() {
		Points(false, 41);
		Run(5, "1");
		var scales = Enumerable.Range(0, 100).Select(i => { Go("1"); return Get<Transform>("jarron").localScale.x; }).ToList();
		Assert.InRange(scales.Min(), 0.5, 0.55);
		Assert.InRange(scales.Max(), 0.95, 1);

		Run(3, "2");
		Assert.Equal(2, Engine.objects.Where(o => o.name == "tubo").Select(o => o.GetComponent<SpriteRenderer>().sprite.name).Distinct().Count());
	}
}
