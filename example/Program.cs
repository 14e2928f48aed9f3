// Hace la parte del editor: construye cada escena en codigo y juega un frame por linea de la entrada.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		Begin(0);
		string line;
		// Reading stops at end of input or once Engine.quit is set, as Application.Quit does; Show
		// then prints the final state even if no line asked for it.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Step(line);
		Engine.Show();
	}

	// Las escenas por indice de build
	public static void Begin(int scene) {
		// Positions are build indices: 0 splash, 1 modes, 2 characters, 3 and 4 the one- and
		// two-player game, 5 final screen; LoadScene only records the index, and the scene is
		// rebuilt after the current frame ends.
		Engine.scenes = new Action[] { Splash, Modes, Chars, () => Game(false), () => Game(true), FinalScreen };
		// Play clears every kept flag first, so even objects kept by DontDestroyOnLoad in an
		// earlier run are destroyed and each call starts from an empty scene.
		Engine.Play(scene);
	}

	// Una linea: N frames sin nada, o un frame con teclas, toques, exit y show
	public static void Step(string line) {
		if (int.TryParse(line, out int n)) {
			// A bare number runs that many empty frames, stopping early on quit; at 30 frames per
			// second, "30" is one second of game time.
			for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(new KeyCode[0], new Vector2[0]);
			return;
		}
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The word exit acts only on an active object named salir that carries a quit component,
		// and is a no-op otherwise; if Exit quits, the check below skips this line's frame.
		if (words.Contains("exit")) GameObject.Find("salir")?.GetComponent<quit>()?.Exit();
		if (Engine.quit) return;
		// Words naming a KeyCode count as pressed for this frame only, and touch:x,y gives a touch
		// in screen pixels, so "Space touch:100,300" is one Space press plus one touch; any other
		// word is ignored here.
		Engine.Frame(words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>),
			words.Where(w => w.StartsWith("touch:")).Select(w => w.Substring(6).Split(',')).Select(p => new Vector2(float.Parse(p[0]), float.Parse(p[1]))));
		if (words.Contains("show")) Engine.Show();
	}

	static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static GameObject New(string name, float x = 0, float y = 0, GameObject parent = null) {
		var o = new GameObject(name);
		// The parent is set first because the position setter subtracts the parent's world
		// position, so x and y are world coordinates: a pipe at (6, 4.5) under the set at (6, 0)
		// gets local position (0, 4.5).
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static void Splash() {
		var music = New("musica");
		music.AddComponent<AudioSource>();
		music.AddComponent<NoDestroy>();
		var logo = New("logo");
		logo.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("logo");
		logo.AddComponent<Bouncer>();
		var loader = New("cargador").AddComponent<SceneLoader>();
		loader.sceneId = 1;
		loader.auto = true;
	}

	static void Modes() {
		var menu = New("menu");
		menu.AddComponent<AudioSource>();
		menu.AddComponent<PlayerSelect>().audioItem = Asset<AudioClip>("select");
		New("salir").AddComponent<quit>();
	}

	static void Chars() {
		var menu = New("personajes");
		menu.AddComponent<AudioSource>();
		menu.AddComponent<CharSelect>().audioItem = Asset<AudioClip>("select");
	}

	// Con un aleteo cada 15 frames el jugador vuela a altura fija y pasa por los huecos
	static void Game(bool two) {
		// Both backgrounds share one texture pool; the level test expects them to end up showing
		// the same texture.
		var pool = new[] { "dia", "tarde", "noche" }.Select(Asset<Texture>).ToArray();
		var backgrounds = new[] { "cielo", "montes" }.Select(name => New(name)).ToArray();
		foreach (var b in backgrounds) {
			b.AddComponent<Renderer>();
			b.AddComponent<TextureSwapper>().texturePool = pool;
			b.AddComponent<Tiled>();
		}

		var set = New("tuberias", 6, 0);
		var pipeSprites = new[] { "tubo_verde", "tubo_rojo" }.Select(Asset<Sprite>).ToArray();
		// Each 1 by 6 pipe, centred 4.5 above or below the set, covers y 1.5 to 7.5 or -7.5 to
		// -1.5, leaving a gap from -1.5 to 1.5 that the 1 by 3 marker fills exactly.
		foreach (float y in new[] { 4.5f, -4.5f }) {
			var pipe = New("tubo", 6, y, set);
			pipe.AddComponent<SpriteRenderer>();
			pipe.AddComponent<RandomSprite>().sprites = pipeSprites;
			pipe.AddComponent<Pipe>();
			pipe.AddComponent<Collider2D>().size = new Vector2(1, 6);
		}
		var marker = New("marcador", 6, 0, set);
		marker.AddComponent<Marker>();
		marker.AddComponent<Collider2D>().size = new Vector2(1, 3);

		var map = New("mapa").AddComponent<MapManager>();
		map.is2PlayerMode = two;
		map.pipeSet = set;
		map.backGrounds = backgrounds.Select(b => b.GetComponent<TextureSwapper>()).ToArray();
		map.xSpace = 4;
		map.maxSets = 50;
		map.yMargins = new Vector2(-1, 1);
		map.maxYOffset = 0.5f;

		var faces = new[] { "pajaro", "pajaro_aleteo", "gato", "gato_aleteo" }.Select(Asset<Sprite>).ToArray();
		var tiles = backgrounds.Select(b => b.GetComponent<Tiled>()).ToArray();
		var player1 = NewPlayer("jugador1", 0, true, faces, tiles);
		if (two) NewPlayer("jugador2", -1, false, faces, tiles);

		var camera = New("camara", 3, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().objToFollow = player1.transform;
	}

	static Player NewPlayer(string name, float x, bool first, Sprite[] faces, Tiled[] tiles) {
		var o = New(name, x, 0);
		o.tag = "Player";
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<AudioSource>();
		o.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
		var player = o.AddComponent<Player>();
		player.heightMargins = new Vector2(-4, 4);
		player.forWardSpeed = 3;
		player.gravity = 3;
		player.impulse = 3.8f;
		player.esPlayer1 = first;
		player.playerId = first ? 0 : 2;
		player.sprites = faces;
		player.offseted = tiles;
		player.jumpSound = Asset<AudioClip>("jump");
		player.dieSound = Asset<AudioClip>("die");
		player.text = New("puntos_" + name).AddComponent<Text>();
		return player;
	}

	static void FinalScreen() {
		New("camara").AddComponent<Camera>();
		var final = New("final").AddComponent<Final>();
		final.text1 = New("texto1").AddComponent<Text>();
		final.text2 = New("texto2").AddComponent<Text>();
		final.text3 = New("texto3").AddComponent<Text>();
		final.text4 = New("texto4").AddComponent<Text>();
		final.jarron = New("jarron");
		final.jarron.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("jarron");
		final.jarron.AddComponent<Bouncer>();

		var cuadro = New("cuadro");
		var picture = New("pintura", 0, 0, cuadro);
		picture.AddComponent<SpriteRenderer>();
		picture.AddComponent<Cuadro>().sprites = new[] { "cuadro1", "cuadro2", "cuadro3" }.Select(Asset<Sprite>).ToArray();
		// Prefab takes the frame and its child out of the scene list, so they get no updates,
		// collisions or Show lines and are not destroyed by scene loads; the tests look for its
		// copies as cuadro(Clone).
		final.cuadro = Engine.Prefab(cuadro);

		var loader = New("cargador");
		loader.AddComponent<AudioSource>();
		var sceneLoader = loader.AddComponent<SceneLoader>();
		sceneLoader.sceneId = 1;
		sceneLoader.audioItem = Asset<AudioClip>("select");
		// Camera.ScreenToWorldPoint, with the camera at the origin and 1/60 world unit per pixel,
		// maps screen (730, 60) to (5.5, -4), the centre of this 2 by 1.5 box.
		New("salir", 5.5f, -4).AddComponent<Collider2D>().size = new Vector2(2, 1.5f);
	}
}
